/*
 * A recursive-descent parser over one string with a single cursor, pos. Decode resets pos and
 * calls ReadValue, which skips whitespace and dispatches on the first character to the object,
 * array, string, number or literal readers; these call ReadValue again for nested values. Each
 * reader starts with pos on its first character and leaves it just past the value, so the caller
 * can look for a ',' or a closing bracket. After the top value, only whitespace may remain.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GCEAutomation
{
    /// <summary>
    /// Reads one JSON text into plain objects: an object becomes Dictionary&lt;string, object&gt;, an
    /// array List&lt;object&gt;, a whole number Int64, any other number double, true and false bool, a
    /// string string and null null. Text that is not JSON throws a FormatException.
    /// </summary>
    public class JsonParser
    {
        string json;
        /// <summary>
        /// The index of the next unread character; every reader advances it, and Fail reports it.
        /// </summary>
        int pos;
        /// <summary>
        /// When true, the keys of every object are matched without regard to letter case.
        /// </summary>
        bool ignoreCase;

        public JsonParser(string json, bool ignoreCase)
        {
            this.json = json;
            this.ignoreCase = ignoreCase;
        }

        public object Decode()
        {
            // Reset so Decode can be called again on the same instance.
            pos = 0;
            object value = ReadValue();
            SkipSpace();
            if (pos < json.Length)
                throw Fail("text after the value");
            return value;
        }

        FormatException Fail(string what)
        {
            return new FormatException("JSON: " + what + " at position " + pos);
        }

        void SkipSpace()
        {
            while (pos < json.Length && char.IsWhiteSpace(json[pos]))
                pos++;
        }

        void Expect(char c)
        {
            SkipSpace();
            if (pos >= json.Length || json[pos] != c)
                throw Fail("'" + c + "' expected");
            pos++;
        }

        object ReadValue()
        {
            SkipSpace();
            if (pos >= json.Length)
                throw Fail("value expected");
            char c = json[pos];
            if (c == '{')
                return ReadObject();
            if (c == '[')
                return ReadArray();
            if (c == '"')
                return ReadString();
            // A '-' or a digit starts a number; ReadNumber decides whether it is whole.
            if (c == '-' || char.IsDigit(c))
                return ReadNumber();
            if (ReadWord("true"))
                return true;
            if (ReadWord("false"))
                return false;
            if (ReadWord("null"))
                return null;
            throw Fail("unexpected '" + c + "'");
        }

        bool ReadWord(string word)
        {
            // Compared in place without a copy; a shorter remaining text, such as "tru" at the
            // end, does not match. Characters after the word are not checked here, but the
            // caller's next Expect or Decode's end check rejects them, as in "truex".
            if (string.CompareOrdinal(json, pos, word, 0, word.Length) != 0)
                return false;
            pos += word.Length;
            return true;
        }

        Dictionary<string, object> ReadObject()
        {
            Dictionary<string, object> obj = ignoreCase
                ? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, object>();
            // Steps over the '{' that ReadValue saw.
            pos++;
            SkipSpace();
            if (pos < json.Length && json[pos] == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipSpace();
                // Keys must be quoted strings, so a trailing comma, as in {"a":1,}, fails here.
                if (pos >= json.Length || json[pos] != '"')
                    throw Fail("key expected");
                string key = ReadString();
                Expect(':');
                // A repeated key keeps its last value, and with ignoreCase, "Id" and "id" count as
                // one key.
                obj[key] = ReadValue();
                SkipSpace();
                if (pos < json.Length && json[pos] == ',')
                {
                    pos++;
                    continue;
                }
                Expect('}');
                return obj;
            }
        }

        List<object> ReadArray()
        {
            List<object> list = new List<object>();
            // Steps over the '[' that ReadValue saw.
            pos++;
            SkipSpace();
            if (pos < json.Length && json[pos] == ']')
            {
                pos++;
                return list;
            }
            while (true)
            {
                // After a trailing comma, as in [1,], ReadValue meets ']' and fails on it as
                // unexpected.
                list.Add(ReadValue());
                SkipSpace();
                if (pos < json.Length && json[pos] == ',')
                {
                    pos++;
                    continue;
                }
                Expect(']');
                return list;
            }
        }

        string ReadString()
        {
            StringBuilder sb = new StringBuilder();
            // Steps over the opening quote; callers reach this only when json[pos] is '"'.
            pos++;
            while (pos < json.Length)
            {
                char c = json[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                // A backslash as the last character leaves the loop and fails as unterminated.
                if (pos >= json.Length)
                    break;
                char e = json[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > json.Length || !int.TryParse(json.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            throw Fail("bad \\u escape");
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw Fail("bad escape '\\" + e + "'");
                }
            }
            // Reached when the text ends before the closing quote.
            throw Fail("unterminated string");
        }

        object ReadNumber()
        {
            int start = pos;
            // Takes every character that can appear in a number without checking their order; the
            // parse below rejects a bad run such as "1-2".
            while (pos < json.Length && "+-0123456789.eE".IndexOf(json[pos]) >= 0)
                pos++;
            string text = json.Substring(start, pos - start);
            long whole;
            // With no '.', 'e' or 'E', the text is read as an Int64, so "-42" gives -42L. A whole
            // number beyond the Int64 range, such as one of 20 digits, fails here and falls
            // through to double.
            if (text.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
                return whole;
            double number;
            // "1.5" gives 1.5, and "2e3" gives 2000.0.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;
            throw Fail("bad number '" + text + "'");
        }
    }
}
