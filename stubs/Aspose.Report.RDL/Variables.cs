// Stand-in for the report engine's variables and its ${...} expressions: literals ('text', numbers,
// true/false), variables, prefix::function(args), + - * /, comparisons, and/or/not, parentheses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Aspose.Report.RDL
{
    public class VariableList
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
        readonly Report report;

        public VariableList(Report report) { this.report = report; }

        public string this[string name]
        {
            get { return values.TryGetValue(name, out var v) ? v : null; }
            set { values[name] = value; }
        }

        public bool Contains(string name) => values.ContainsKey(name);

        /// <summary>Replaces every ${expression} in the text by its value.</summary>
        public string ExpandVariables(string input, Location location)
        {
            if (input == null || input.IndexOf("${", StringComparison.Ordinal) < 0) return input;
            var sb = new StringBuilder();
            int pos = 0;
            while (pos < input.Length)
            {
                int start = input.IndexOf("${", pos, StringComparison.Ordinal);
                if (start < 0) { sb.Append(input, pos, input.Length - pos); break; }
                sb.Append(input, pos, start - pos);
                int end = FindEnd(input, start + 2);
                if (end < 0) throw new ReportException("Unterminated expression in '" + input + "'.", location);
                object value = Evaluate(input.Substring(start + 2, end - start - 2), location);
                sb.Append(ToText(value));
                pos = end + 1;
            }
            return sb.ToString();
        }

        /// <summary>Evaluates one expression (the text between ${ and }).</summary>
        public object Evaluate(string expression, Location location)
        {
            var parser = new Parser(expression, this, location);
            object value = parser.ParseExpression();
            parser.ExpectEnd();
            return value;
        }

        static int FindEnd(string s, int from)
        {
            bool quoted = false;
            for (int i = from; i < s.Length; i++)
            {
                if (s[i] == '\'') quoted = !quoted;
                else if (s[i] == '}' && !quoted) return i;
            }
            return -1;
        }

        internal static string ToText(object value)
        {
            switch (value)
            {
                case bool b: return b ? "True" : "False";
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                case null: return "";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        sealed class Parser
        {
            readonly string s;
            readonly VariableList vars;
            readonly Location location;
            int pos;

            internal Parser(string s, VariableList vars, Location location) { this.s = s; this.vars = vars; this.location = location; }

            ReportException Error(string what) => new ReportException(what + " in expression '" + s + "'.", location);

            void Skip() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

            bool Eat(string token)
            {
                Skip();
                if (string.CompareOrdinal(s, pos, token, 0, token.Length) != 0) return false;
                if (char.IsLetter(token[0]) && pos + token.Length < s.Length && IsNameChar(s[pos + token.Length])) return false;
                pos += token.Length;
                return true;
            }

            static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.';

            internal void ExpectEnd()
            {
                Skip();
                if (pos != s.Length) throw Error("Unexpected '" + s.Substring(pos) + "'");
            }

            internal object ParseExpression()
            {
                object left = ParseAnd();
                while (Eat("or")) { object right = ParseAnd(); left = ToBool(left) || ToBool(right); }
                return left;
            }

            object ParseAnd()
            {
                object left = ParseComparison();
                while (Eat("and")) { object right = ParseComparison(); left = ToBool(left) && ToBool(right); }
                return left;
            }

            object ParseComparison()
            {
                object left = ParseSum();
                foreach (var op in new[] { "==", "!=", "<=", ">=", "<", ">" })
                {
                    if (!Eat(op)) continue;
                    object right = ParseSum();
                    int cmp = IsNumber(left) && IsNumber(right)
                        ? ToNumber(left).CompareTo(ToNumber(right))
                        : string.CompareOrdinal(ToText(left), ToText(right));
                    switch (op)
                    {
                        case "==": return cmp == 0;
                        case "!=": return cmp != 0;
                        case "<=": return cmp <= 0;
                        case ">=": return cmp >= 0;
                        case "<": return cmp < 0;
                        default: return cmp > 0;
                    }
                }
                return left;
            }

            object ParseSum()
            {
                object left = ParseProduct();
                while (true)
                {
                    if (Eat("+"))
                    {
                        object right = ParseProduct();
                        left = IsNumeric(left) && IsNumeric(right) ? (object)(ToNumber(left) + ToNumber(right)) : ToText(left) + ToText(right);
                    }
                    else if (Eat("-")) left = ToNumber(left) - ToNumber(ParseProduct());
                    else return left;
                }
            }

            object ParseProduct()
            {
                object left = ParseUnary();
                while (true)
                {
                    if (Eat("*")) left = ToNumber(left) * ToNumber(ParseUnary());
                    else if (Eat("/")) left = ToNumber(left) / ToNumber(ParseUnary());
                    else return left;
                }
            }

            object ParseUnary()
            {
                if (Eat("not")) return !ToBool(ParseUnary());
                if (Eat("-")) return -ToNumber(ParseUnary());
                return ParsePrimary();
            }

            object ParsePrimary()
            {
                Skip();
                if (pos >= s.Length) throw Error("Missing value");
                char c = s[pos];
                if (c == '(')
                {
                    pos++;
                    object v = ParseExpression();
                    if (!Eat(")")) throw Error("Missing ')'");
                    return v;
                }
                if (c == '\'')
                {
                    var sb = new StringBuilder();
                    pos++;
                    while (true)
                    {
                        if (pos >= s.Length) throw Error("Unterminated string");
                        if (s[pos] == '\'')
                        {
                            if (pos + 1 < s.Length && s[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; }
                            pos++;
                            return sb.ToString();
                        }
                        sb.Append(s[pos++]);
                    }
                }
                if (char.IsDigit(c))
                {
                    int start = pos;
                    while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) pos++;
                    return double.Parse(s.Substring(start, pos - start), CultureInfo.InvariantCulture);
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int start = pos;
                    while (pos < s.Length && IsNameChar(s[pos])) pos++;
                    string name = s.Substring(start, pos - start);
                    if (pos + 1 < s.Length && s[pos] == ':' && s[pos + 1] == ':')
                    {
                        pos += 2;
                        int fstart = pos;
                        while (pos < s.Length && IsNameChar(s[pos])) pos++;
                        string function = s.Substring(fstart, pos - fstart);
                        if (!Eat("(")) throw Error("Missing '(' after " + name + "::" + function);
                        var args = new List<object>();
                        if (!Eat(")"))
                        {
                            do args.Add(ParseExpression()); while (Eat(","));
                            if (!Eat(")")) throw Error("Missing ')'");
                        }
                        return vars.report.CallFunction(name, function, args.ToArray(), location);
                    }
                    if (name == "true") return true;
                    if (name == "false") return false;
                    if (!vars.Contains(name)) throw Error("Unknown variable '" + name + "'");
                    return vars[name];
                }
                throw Error("Unexpected '" + c + "'");
            }

            static bool IsNumber(object v) => v is double || v is int || v is byte || v is float || v is long
                || (v is string t && double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out _));

            static bool IsNumeric(object v) => v is double || v is int || v is byte || v is float || v is long;

            double ToNumber(object v)
            {
                if (v is string t)
                {
                    if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
                    throw Error("'" + t + "' is not a number");
                }
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }

            bool ToBool(object v)
            {
                if (v is bool b) return b;
                if (bool.TryParse(ToText(v), out b)) return b;
                throw Error("'" + ToText(v) + "' is not true or false");
            }
        }
    }
}
