// Stands in for Small Basic's runtime library (SmallBasicLibrary.dll), which no registry here serves.
// It holds only what the vacuum robot program and the VuSb extension call.
using System;
using System.Globalization;
using System.Threading;

namespace Microsoft.SmallBasic.Library
{
    // marks a class as a Small Basic extension
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmallBasicTypeAttribute : Attribute
    {
    }

    // a Small Basic value, held as text
    public sealed class Primitive
    {
        private readonly string text;

        private Primitive(string text)
        {
            this.text = text ?? "";
        }

        public static implicit operator Primitive(string text)
        {
            return new Primitive(text);
        }

        public static implicit operator Primitive(double number)
        {
            return new Primitive(number.ToString(CultureInfo.InvariantCulture));
        }

        public static implicit operator string(Primitive value)
        {
            return value.text;
        }

        public override string ToString()
        {
            return text;
        }

        // numbers compare as numbers, anything else as text ignoring case
        public static Primitive operator ==(Primitive left, Primitive right)
        {
            bool equal = TryNumber(left, out double a) && TryNumber(right, out double b)
                ? a == b
                : string.Equals(left.text, right.text, StringComparison.OrdinalIgnoreCase);
            return equal ? "True" : "False";
        }

        public static Primitive operator !=(Primitive left, Primitive right)
        {
            return ConvertToBoolean(left == right) ? "False" : "True";
        }

        public static bool ConvertToBoolean(Primitive value)
        {
            return string.Equals(value.text, "True", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool TryNumber(Primitive value, out double number)
        {
            return double.TryParse(value.text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }

    public static class TextWindow
    {
        public static void WriteLine(Primitive data)
        {
            Console.WriteLine(data.ToString());
        }
    }

    public static class Program
    {
        public static void Delay(Primitive milliseconds)
        {
            Primitive.TryNumber(milliseconds, out double ms);
            Thread.Sleep((int)ms);
        }

        public static void End()
        {
            Environment.Exit(0);
        }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        // the console needs no set-up here
        public static void BeginProgram()
        {
        }
    }
}
