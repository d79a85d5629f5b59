/*
 * Resolves type names met while deserializing. It rewrites the old namespace text to the current
 * one, finds the type, and accepts it only if IsAllowed passes.
 */
using System;
using System.Runtime.Serialization;

namespace 天梯图软件.Modules
{
    /// <summary> 用于匹配命名空间发生改名的情况 </summary>
    public class USerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            typeName = typeName.Replace("电脑硬件性能对比", "天梯图软件");
            // The first try leaves out the assembly name, which finds types in this assembly and
            // the core library; the assembly-qualified name is the fallback.
            Type type = Type.GetType(typeName);
            if (type == null && !string.IsNullOrEmpty(assemblyName))
            {
                type = Type.GetType(typeName + ", " + assemblyName, false);
            }
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("不支持的类型: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                return true;
            if (type.Assembly == typeof(USerializationBinder).Assembly)
                return true;
            // Generic types pass only when every type argument passes too, so List<int> or
            // Dictionary<string, cpu> passes, but a list of a type from another library does not.
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)
                || (type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(object).Assembly)))
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg))
                        return false;
                }
                return true;
            }
            return false;
        }
    }
}
