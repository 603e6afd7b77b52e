/*
 * Holds one instance per type, keyed by the exact type argument. Registering the same type again
 * replaces the instance, and resolving an unregistered type throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace LorriNex.Core.Functions
{
    public static class Bootstrapper
    {
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        public static void Register<T>(T instance)
        {
            Instances[typeof(T)] = instance;
        }

        public static T Resolve<T>()
        {
            return (T)Instances[typeof(T)];
        }
    }
}
