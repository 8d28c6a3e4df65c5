// Stand-in for UnityScript.Lang.UnityRuntimeServices, the engine scripting language's runtime that compiled
// scripts call for their late-bound reads. It does that work by reflection.
using System;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>The value of the public property or field of that name.</summary>
        public static object GetProperty(object target, string name)
        {
            var type = target.GetType();
            var property = type.GetProperty(name);
            if (property != null)
            {
                return property.GetValue(target);
            }
            var field = type.GetField(name) ?? throw new MissingMemberException(type.Name, name);
            return field.GetValue(target);
        }
    }
}
