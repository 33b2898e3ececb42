/*
 * Property-grid converter that lets a FormButton expand into its own sub-properties and shows one
 * fixed placeholder text in place of its value. It also accepts strings, which it cuts into three
 * fields at colons and commas.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Elvalia.Forms.Skin
{
    internal class FormConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(FormButton)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Every FormButton shows the same placeholder text, whatever images it holds.
            if (destinationType == typeof(string) && value is FormButton)
            {
                return "(Image)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    string text = (string)value;
                    int num = text.IndexOf(':');
                    int num2 = text.IndexOf(',');
                    // Only strings with at least one ':' and one ',' are parsed here; any other
                    // string goes to the base converter below.
                    if (num != -1 && num2 != -1)
                    {
                        // For "x:a,y:b,z:c", the ':' is at 1 and the ',' at 3, so this takes the
                        // single character "a".
                        string item = text.Substring(num + 1, num2 - num - 1);
                        num = text.IndexOf(':', num2 + 1);
                        // Both searches restart after the first comma, so the second field in the
                        // example is "b"; if no second comma follows, the length turns negative
                        // and Substring throws.
                        num2 = text.IndexOf(',', num2 + 1);
                        string item2 = text.Substring(num + 1, num2 - num - 1);
                        num = text.IndexOf(':', num2 + 1);
                        // The last field runs from the third ':' to the end of the string, "c" in
                        // the example.
                        string item3 = text.Substring(num + 1);
                        return "123";
                    }
                }
                catch
                {
                    // Any exception from the parsing steps is replaced by an ArgumentException, so
                    // callers only see that one type.
                    throw new ArgumentException("无法将\" & DirectCast(value, String) & \"转换为 SpellingOptions 类型");
                }
            }
            // Values that are not strings are handed to the base ExpandableObjectConverter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
