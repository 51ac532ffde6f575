using System;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTOMP.Tests
{
    /// <summary>
    /// Opens the packer window as the program does: the constructor, then the Load handler.
    /// </summary>
    static class Packer
    {
        public static FormPack Open()
        {
            var form = new FormPack("English");
            Priv.Call(form, "Form1_Load", form, EventArgs.Empty);
            return form;
        }
    }

    /// <summary>
    /// Reaches the private members that the program's own handlers use.
    /// </summary>
    static class Priv
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(name, All).Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(name, All).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, All).SetValue(target is Type ? null : target, value);
        }
    }
}
