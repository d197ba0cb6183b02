using System;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using TinyTrader.Model;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// Lets a portfolio file (.tpf) bring back only the types an exported Portfolio graph holds:
    /// the model's entities, Entity Framework's own types, plain values, arrays and the generic
    /// collections around them. Any other type, a delegate among them, stops the import.
    /// </summary>
    internal class PortfolioSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type)) throw new SerializationException(Properties.Resources.InvalidFile);
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray) return IsAllowed(type.GetElementType());
            if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
            if (type.Assembly == typeof(Portfolio).Assembly || type.Assembly == typeof(EntityObject).Assembly) return true;
            if (type.IsGenericType)
                return type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>);
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || type == typeof(Guid);
        }
    }
}
