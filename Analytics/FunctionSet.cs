/*
 * Groups functions by name into overload lists and resolves a call by name plus parameter and
 * argument types. Resolution first scans a name's whole list for an exact type match and only then
 * for a compatible one, so an exact overload wins even if a compatible one was added earlier.
 * Within each pass, the earliest added function wins. Clear and the constructor both go through
 * RecreateData, which builds a dictionary only when none exists.
 */
using System;
using System.Collections.Generic;
using Analytics.Functions;

namespace Analytics
{
    public class FunctionSet
    {
        /// <summary>
        /// Maps a name to its overloads in insertion order; the list is created on the first Add of
        /// that name and is removed only by Clear.
        /// </summary>
        protected Dictionary<string, List<Function>> data;

        protected virtual void RecreateData()
        {
            if (data != null)
            {
                return;
            }

            data = new Dictionary<string, List<Function>>();
        }

        protected static Function FindExact(List<Function> values, Type[] parameters, Type[] arguments)
        {
            Function x = null;

            if (values != null)
            {
                for (int j = values.Count, i = 0; i < j; i++)
                {
                    var fn = values[i];

                    if (Utilities.TypesEqual(parameters, fn.ParameterTypes) &&
                        Utilities.TypesEqual(arguments, fn.ArgumentTypes))
                    {
                        x = fn;
                        break;
                    }
                }
            }

            return x;
        }

        protected static Function FindCompatible(List<Function> values, Type[] parameters, Type[] arguments)
        {
            Function x = null;

            if (values != null)
            {
                for (int j = values.Count, i = 0; i < j; i++)
                {
                    var fn = values[i];

                    // Declared types go first and the caller's types second, the same order
                    // FunctionFormula uses when it validates the chosen function.
                    if (Utilities.TypesCompatible(fn.ParameterTypes, parameters) &&
                        Utilities.TypesCompatible(fn.ArgumentTypes, arguments))
                    {
                        x = fn;
                        break;
                    }
                }
            }

            return x;
        }

        public List<Function> this[string index]
        {
            get
            {
                // A null name or missing data yields null rather than an exception, and an unknown
                // name also yields null through TryGetValue.
                if (data == null || index == null)
                {
                    return null;
                }

                List<Function> r = null;
                data.TryGetValue(index, out r);
                return r;
            }
        }

        public FunctionSet()
        {
            RecreateData();
        }

        public void Add(Function x)
        {
            if (x == null)
            {
                return;
            }

            // make sure data structure exists
            RecreateData();

            List<Function> values = null;
            // Duplicates are not detected, so adding the same function twice lists it twice; a
            // null Name makes the dictionary throw ArgumentNullException.
            if (data.TryGetValue(x.Name, out values))
            {
                // key already exists
                values.Add(x);
            }
            else
            {
                // no such key, need a new entry
                values = new List<Function>();
                values.Add(x);

                data.Add(x.Name, values);
            }
        }

        public Function FindFunction(string name, Type[] parameters, Type[] arguments)
        {
            var functions = this[name];

            if (functions == null)
            {
                return null;
            }

            // find exact if possible
            Function v = FindExact(functions, parameters, arguments);

            // fall back on compatible functions
            if (v == null)
            {
                v = FindCompatible(functions, parameters, arguments);
            }

            return v;
        }

        public void Clear()
        {
            // Data must be nulled first because RecreateData does nothing while a dictionary
            // exists.
            data = null;
            RecreateData();
        }

        /// <summary>
        /// Returns a new flat list, so changing it does not touch the set; names come in the
        /// dictionary's enumeration order and each name's overloads in insertion order.
        /// </summary>
        public List<Function> GetAll()
        {
            List<Function> values = null;

            if (data != null)
            {
                values = new List<Function>();

                foreach (var key in data.Keys)
                {
                    var v = data[key];
                    if (v != null)
                    {
                        for (int i = 0; i < v.Count; i++)
                        {
                            values.Add(v[i]);
                        }
                    }
                }
            }

            return values;
        }

        public string Print()
        {
            string s = string.Empty;

            if (data != null)
            {
                foreach (var key in data.Keys)
                {
                    var v = data[key];
                    if (v != null)
                    {
                        for (int i = 0; i < v.Count; i++)
                        {
                            s += (v[i].ToString() + Environment.NewLine);
                        }
                    }
                }
            }

            return s;
        }
    }
}
