// Stand-in for the UnityEngine script attributes (Unity engine): SerializeField, RequireComponent, AddComponentMenu, ExecuteInEditMode.
using System;

namespace UnityEngine
{
    /// <summary>Marks a private field as an inspector value (the Resources loader and Instantiate use every field anyway).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>AddComponent adds the required components first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }
}
