// Stands in for MvvmCross 7's binding description parser (the MvxBind "Swiss" syntax:
// "Target Source[, Converter=X, ConverterParameter=Y, FallbackValue=Z, Mode=TwoWay]; ..." and "Target Conv(Source)"),
// the binding constants/modes and the value conversion the binding layer applies between source and target types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new object();
    }

    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
        public string Converter { get; set; }
        public object ConverterParameter { get; set; }
        public bool HasFallback { get; set; }
        public object FallbackValue { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    public static class MvxBindingParser
    {
        public static List<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var part in Split(text ?? "", ';'))
            {
                var item = part.Trim();
                if (item.Length == 0) continue;
                var pieces = Split(item, ',');
                var head = pieces[0].Trim();
                int space = 0;
                while (space < head.Length && !char.IsWhiteSpace(head[space])) space++;
                var description = new MvxBindingDescription { TargetName = head.Substring(0, space), SourcePath = head.Substring(space).Trim() };
                int open = description.SourcePath.IndexOf('(');
                if (open > 0 && description.SourcePath.EndsWith(")"))
                {
                    description.Converter = description.SourcePath.Substring(0, open).Trim();
                    description.SourcePath = description.SourcePath.Substring(open + 1, description.SourcePath.Length - open - 2).Trim();
                }
                for (int i = 1; i < pieces.Count; i++)
                {
                    var pair = pieces[i];
                    int eq = pair.IndexOf('=');
                    if (eq < 0) throw new FormatException($"Bad binding option '{pair}' in '{text}'");
                    var key = pair.Substring(0, eq).Trim();
                    var value = pair.Substring(eq + 1).Trim();
                    switch (key)
                    {
                        case "Converter": description.Converter = value; break;
                        case "ConverterParameter": description.ConverterParameter = ParseLiteral(value); break;
                        case "CommandParameter": description.Converter = "CommandParameter"; description.ConverterParameter = ParseLiteral(value); break;
                        case "FallbackValue": description.FallbackValue = ParseLiteral(value); description.HasFallback = true; break;
                        case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true); break;
                        default: throw new FormatException($"Unknown binding option '{key}' in '{text}'");
                    }
                }
                result.Add(description);
            }
            return result;
        }

        /// <summary>'text' or "text" is a string, true/false a bool, null null, digits a number; any other word is a string.</summary>
        public static object ParseLiteral(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
                return value.Substring(1, value.Length - 2);
            if (value == "null") return null;
            if (bool.TryParse(value, out var b)) return b;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            return value;
        }

        /// <summary>Splits on the separator outside quotes, brackets and parentheses.</summary>
        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            int depth = 0;
            foreach (var c in text)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[' || c == '(') depth++;
                else if (c == ']' || c == ')') depth--;
                else if (c == separator && depth == 0) { parts.Add(current.ToString()); current.Clear(); continue; }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }
    }

    public static class MvxValueConversion
    {
        /// <summary>Changes a value to the given type: null to a value type fails, strings and numbers are
        /// converted, enums are parsed from names or numbers, anything is turned into a string.</summary>
        public static bool TryChange(object value, Type type, out object result)
        {
            result = null;
            if (value == null || value == MvxBindingConstant.UnsetValue)
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value) || type == typeof(object)) { result = value; return true; }
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target == typeof(string)) result = System.Convert.ToString(value, CultureInfo.CurrentCulture);
                else if (target.IsEnum) result = value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, System.Convert.ToInt64(value));
                else if (value is IConvertible) result = System.Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
                else return false;
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
        }

        public static object DefaultFor(Type type) => type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
