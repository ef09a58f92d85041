/*
 * Models a parsed command as a type, a category, a function and a list of arguments. ParseTokens
 * drops the first token. Only when that token matches a string-table entry does it take the next
 * two tokens as category and function and the rest as arguments. KeyCommandFrame presets Category
 * from the string table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AliasEditor
{
    class CommandFrame
    {
        internal const string CommandTag = "CMD";
        internal const string UiTag = "UI";
        private string type;
        private string category;
        private string function;

        internal List<string> Arguments;

        internal CommandFrame()
        {
            Arguments = new List<string>();
        }

        internal string Type
        {
            get { return type; }
            set { type = value; }
        }

        internal string Category
        {
            get { return category; }
            set { category = value; }
        }

        internal string Function
        {
            get { return function; }
            set { function = value; }
        }

        internal void ParseTokens(List<string> tokens)
        {
            // This changes the caller's list. An empty list makes First throw
            // InvalidOperationException, and so does a matching tag followed by fewer than two
            // tokens.
            var first = tokens.First();
            tokens.Remove(first);

            if (first == StringTable.ReadString(301))
            {
                Category = tokens.First();
                tokens.Remove(Category);
                Function = tokens.First();
                tokens.Remove(Function);
                // Arguments is appended to and never cleared, so parsing twice into one frame adds
                // to the earlier arguments.
                foreach (var token in tokens)
                {
                    Arguments.Add(token);
                }
            }
        }
    }

    class KeyCommandFrame : CommandFrame
    {
        internal const string KeyTag = "KEY";

        internal KeyCommandFrame()
        {
            Category = StringTable.ReadString(373);
        }

        internal void Process(List<string> tokens)
        {
        }
    }
}
