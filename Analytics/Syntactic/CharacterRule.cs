using System;

namespace Analytics.Syntactic
{
    /// <summary>
    /// Rule to test a character of a string
    /// </summary>
    /// <param name="value">String to test</param>
    /// <param name="index">Position of the character in the string</param>
    /// <returns>True if the character matches the rule</returns>
    public delegate bool CharacterRule(string value, int index);
}
