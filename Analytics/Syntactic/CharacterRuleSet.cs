/*
 * Keeps a list of CharacterRule checks for each character; each check is called with a string and
 * an index. CheckRules reports whether all checks for a given character pass, and characters with
 * no rules pass by default.
 */
using System.Collections.Generic;

namespace Analytics.Syntactic
{
    public class CharacterRuleSet
    {
        // rules data
        protected Dictionary<char, List<CharacterRule>> rules;

        protected List<CharacterRule> FindRules(char character)
        {
            List<CharacterRule> r;
            if (rules.TryGetValue(character, out r))
            {
                return r;
            }

            return null;
        }

        protected void AddRule(char character, CharacterRule rule)
        {
            // Dictionary.Add throws on an existing key, so this is only reached after FindRules
            // has returned null for the character.
            rules.Add(character, new List<CharacterRule>(new CharacterRule[] { rule }));
        }

        public CharacterRuleSet()
        {
            rules = new Dictionary<char, List<CharacterRule>>();
        }

        public void SetRule(char character, CharacterRule rule)
        {
            List<CharacterRule> existing = FindRules(character);
            if (existing != null)
            {
                existing.Add(rule);
            }
            else
            {
                AddRule(character, rule);
            }
        }

        public bool CheckRules(char symbol, string value, int index)
        {
            List<CharacterRule> characterRules = FindRules(symbol);

            if (characterRules != null)
            {
                // all must pass
                for (int i = 0; i < characterRules.Count; i++)
                {
                    // Checking stops at the first failing rule, so later rules for the symbol are
                    // not invoked.
                    if (!characterRules[i](value, index))
                    {
                        return false;
                    }
                }
                return true;
            }

            return true;
        }
    }
}
