/*
 * Defines an attribute that attaches a Type to a property, read back through FieldType.
 */
using System;

namespace UnityParseHelpers
{
	/// <summary>
	/// Only properties may carry it, and at most once each.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public class ParseFieldTypeAttribute : Attribute
	{
		public ParseFieldTypeAttribute(Type type)
		{
			FieldType = type;
		}

		public Type FieldType { get; private set; }
	}
}
