namespace Analytics
{
    /// <summary>
    /// Binary operation types
    /// </summary>
    public enum BinaryOperationType
    {
        /// <summary>
        /// Unknown operation
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Logical operation: and / or
        /// </summary>
        Logical,
        /// <summary>
        /// Relation operation: = != &lt; &gt; &lt;= &gt;=
        /// </summary>
        Relational,
        /// <summary>
        /// Sum and subtraction operation: + -
        /// </summary>
        Sum,
        /// <summary>
        /// Product and ratio operation: * / .
        /// </summary>
        Product,
        /// <summary>
        /// Power operation: ^
        /// </summary>
        Power,
        /// <summary>
        /// Arrow operation: &lt;- -&gt; V ^ &lt;-&gt; |
        /// </summary>
        Arrow,
    }
}
