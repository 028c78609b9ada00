/*
 * Reads a field or property of any object by name, including private, static and inherited
 * members. It collects the members declared on the object's type and on each base type, then
 * searches them by name.
 */
using System.Collections.Generic;
using System.Reflection;
using Limilabs.FTP;

internal static class ReflectionHelper
{
	/// <summary>
	/// DeclaredOnly stops each level from repeating inherited members, since the recursion adds
	/// each base type on its own.
	/// </summary>
	private static BindingFlags AllMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public static object GetFieldValue(object target, string name)
	{
		// When no field matches, the null-conditional yields null instead of calling GetValue.
		return ListHelper.Find(GetAllFields(target.GetType()), f => f.Name == name)?.GetValue(target);
	}

	public static object GetPropertyValue(object target, string name)
	{
		return ListHelper.Find(GetAllProperties(target.GetType()), p => p.Name == name).GetValue(target, null);
	}

	private static List<FieldInfo> GetAllFields(System.Type type)
	{
		if (type == null)
		{
			return new List<FieldInfo>();
		}
		List<FieldInfo> list = new List<FieldInfo>(type.GetFields(AllMembers));
		// The recursion ends once BaseType returns null, which happens past System.Object.
		list.AddRange(GetAllFields(type.BaseType));
		return list;
	}

	private static List<PropertyInfo> GetAllProperties(System.Type type)
	{
		if (type == null)
		{
			return new List<PropertyInfo>();
		}
		List<PropertyInfo> list = new List<PropertyInfo>(type.GetProperties(AllMembers));
		list.AddRange(GetAllProperties(type.BaseType));
		return list;
	}
}
