/*
 * Reads values from an object by name through reflection and also finds embedded resources in its
 * own assembly. A name may be a dot-separated path: each segment resolves first to a property,
 * then a field, then a parameterless method, and the rest of the path is evaluated by a new
 * ConventionProperties wrapping that segment's value. An empty name means the wrapped object
 * itself, and a null value partway along a path ends the lookup with null rather than an error.
 * CanGet mirrors Get but reports whether the path resolves, evaluating the earlier segments to
 * find out.
 */
using System;
using System.IO;
using System.Resources;
using System.Linq;
using System.Reflection;
using Limilabs.FTP.Licensing;

internal class ConventionProperties
{
    /// <summary>
    /// Public and non-public instance members are searched; static members are never found through
    /// these flags.
    /// </summary>
    private const BindingFlags AllInstanceBindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic;
    private readonly Type type;
    private readonly object obj;

    public static Assembly CurrentAssembly()
    {
        return typeof(ConventionProperties).Assembly;
    }

    public static T GetAttribute<T>() where T : Attribute
    {
        // Returns null when the assembly has no attribute of type T, and throws
        // AmbiguousMatchException if it has more than one.
        return (T)CustomAttributeExtensions.GetCustomAttribute(CurrentAssembly(), typeof(T));
    }

    public static Stream GetEmbeddedFileStream(string filename)
    {
        Assembly assembly = ConventionProperties.CurrentAssembly();
        string[] resourceNames = assembly.GetManifestResourceNames();
        // Matching is by suffix, and the first resource whose name ends with filename wins; for
        // example "data.txt" also matches a resource named "Root.mydata.txt".
        foreach (string resourceName in resourceNames)
        {
            if (resourceName.EndsWith(filename))
            {
                return assembly.GetManifestResourceStream(resourceName);
            }
        }

        throw new Exception("Couldn't find file: " + filename + " in resources, found resources: " + string.Join(", ", resourceNames) + ".");
    }

    public ConventionProperties(object obj)
    {
        GuardAgainstUtility.IsNotNull(obj, "obj");
        this.obj = obj;
        type = this.obj.GetType();
    }

    public object Get(string name)
    {
        if (name == "")
        {
            return obj;
        }

        return GetValue(name);
    }

    public bool CanGet(string name)
    {
        if (name == "")
        {
            return true;
        }

        return CanGetComplex(name);
    }

    private bool CanGetComplex(string name)
    {
        // A count of 2 keeps everything after the first dot together: "A.B.C" gives "A" and "B.C",
        // and the nested accessor splits "B.C" again.
        string[] properties = name.Split(new[] { '.' }, 2);
        if (properties.Length == 1)
        {
            return CanGetSimple(properties[0]);
        }

        if (!CanGetSimple(properties[0]))
        {
            return false;
        }

        // The first segment is actually evaluated here, so CanGet runs property getters or methods
        // and can throw from them.
        object sub = GetSimple(properties[0]);
        if (sub == null)
        {
            // A null intermediate value is reported as gettable, which matches GetValue returning
            // null for the rest of the path.
            return true;
        }

        ConventionProperties subAccessor = new ConventionProperties(sub);
        return subAccessor.CanGet(properties[1]);
    }

    private bool CanGetSimple(string name)
    {
        PropertyInfo property = GetProperty(name);
        if (property != null)
        {
            return true;
        }

        FieldInfo field = GetField(name);
        if (field != null)
        {
            return true;
        }

        MethodInfo methodInfo = GetZeroArgMethod(name);
        if (methodInfo != null)
        {
            return true;
        }

        return false;
    }

    private object GetValue(string name)
    {
        string[] properties = name.Split(new[] { '.' }, 2);
        object value = GetSimple(properties[0]);
        if (properties.Length == 1)
        {
            return value;
        }

        if (value == null)
        {
            return null;
        }

        ConventionProperties subAccessor = new ConventionProperties(value);
        return subAccessor.Get(properties[1]);
    }

    private object GetSimple(string name)
    {
        PropertyInfo property = GetProperty(name);
        if (property != null)
        {
            return property.GetValue(this.obj, null);
        }

        FieldInfo field = GetField(name);
        if (field != null)
        {
            return field.GetValue(this.obj);
        }

        MethodInfo methodInfo = GetZeroArgMethod(name);
        if (methodInfo != null)
        {
            return methodInfo.Invoke(this.obj, new object[] { });
        }

        // Unlike CanGetSimple, a name with no matching member is an error here.
        throw new Exception(string.Format("Cannot lookup property with name: {0}.", name));
    }

    public MethodInfo GetZeroArgMethod(string name)
    {
        // Interfaces are searched before the concrete type, so an interface's method of this name
        // wins; the empty Type array limits the lookup to overloads with no parameters.
        foreach (Type interfaceType in this.type.GetInterfaces())
        {
            MethodInfo methodInfo = interfaceType.GetMethod(name, AllInstanceBindingFlags, null, new Type[] { }, new ParameterModifier[] { });
            if (methodInfo != null)
            {
                return methodInfo;
            }
        }

        return this.type.GetMethod(name, AllInstanceBindingFlags, null, new Type[] { }, new ParameterModifier[] { });
    }

    public FieldInfo GetField(string name)
    {
        return this.type.GetField(name, AllInstanceBindingFlags);
    }

    public PropertyInfo GetProperty(string name)
    {
        foreach (Type interfaceType in this.type.GetInterfaces())
        {
            // Interface properties are looked up with default binding, meaning public instance or
            // static, before the type's own public and non-public instance properties.
            PropertyInfo propertyInfo = interfaceType.GetProperty(name);
            if (propertyInfo != null)
            {
                return propertyInfo;
            }
        }

        return this.type.GetProperty(name, AllInstanceBindingFlags);
    }
}
