// Stand-in for the engine's inspector attributes (HideInInspector) and RequireComponent (honoured by AddComponent).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>AddComponent adds these first when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] types;

		public RequireComponent(params Type[] types)
		{
			this.types = types;
		}
	}
}
