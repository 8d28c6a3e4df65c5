// Stand-in for Boo.Lang.Runtime.RuntimeServices, the scripting language's runtime that compiled scripts
// call for their late-bound sets, calls and comparisons. It does that work by reflection.
using System;
using System.Linq;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Sets the public property or field of that name, converting a number to its type.</summary>
        public static void SetProperty(object target, string name, object value)
        {
            var type = target.GetType();
            var property = type.GetProperty(name);
            if (property != null)
            {
                property.SetValue(target, Convert(value, property.PropertyType));
                return;
            }
            var field = type.GetField(name) ?? throw new MissingMemberException(type.Name, name);
            field.SetValue(target, Convert(value, field.FieldType));
        }

        /// <summary>Calls the public method of that name whose parameters take these arguments.</summary>
        public static object Invoke(object target, string name, object[] args)
        {
            var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && Takes(m.GetParameters(), args))
                ?? throw new MissingMethodException(target.GetType().Name, name);
            return method.Invoke(target, args);
        }

        /// <summary>Two numbers are equal when their values are, whatever their types; anything else by Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                return System.Convert.ToDouble(lhs) == System.Convert.ToDouble(rhs);
            }
            return Equals(lhs, rhs);
        }

        static bool Takes(System.Reflection.ParameterInfo[] parameters, object[] args)
        {
            return parameters.Length == args.Length
                && parameters.Zip(args).All(p => p.Second == null ? !p.First.ParameterType.IsValueType : p.First.ParameterType.IsInstanceOfType(p.Second));
        }

        static bool IsNumber(object value)
        {
            return value != null && Type.GetTypeCode(value.GetType()) is >= TypeCode.SByte and <= TypeCode.Decimal;
        }

        // As the language's implicit numeric conversions: a fraction going into a whole-number type is cut off.
        static object Convert(object value, Type type)
        {
            var code = Type.GetTypeCode(type);
            if (!IsNumber(value) || code is < TypeCode.SByte or > TypeCode.Decimal)
            {
                return value;
            }
            double number = System.Convert.ToDouble(value);
            return System.Convert.ChangeType(code < TypeCode.Single ? Math.Truncate(number) : number, type);
        }
    }
}
