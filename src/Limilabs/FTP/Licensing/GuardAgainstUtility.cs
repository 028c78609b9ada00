using System;

namespace Limilabs.FTP.Licensing
{
	[GeneratedCodeLength(269)]
	internal class GuardAgainstUtility
	{
	    public static void IsNotNull(Object value, string parameterName)
	    {
	        EnsureParameterName(parameterName, "parameterName");

	        if (value == null)
	        {
	            throw new ArgumentNullException(parameterName);
	        }
	    }

	    public static void IsNotNull(Object value, string parameterName, string message)
	    {
	        EnsureParameterName(parameterName, "parameterName");

	        if (value == null)
	        {
	            throw new ArgumentNullException(parameterName, message);
	        }
	    }

	    public static void IsTrue(bool value, string parameterName)
	    {
	        EnsureParameterName(parameterName, "parameterName");

	        if (value == false)
	        {
	            throw new ArgumentException(parameterName);
	        }
	    }

	    public static void IsFalse(bool value, string parameterName)
	    {
	        IsTrue(!value, parameterName);
	    }

	    public static void IsNotEmpty(string value, string parameterName)
	    {
	        EnsureParameterName(parameterName, "parameterName");

	        if (value == null)
	        {
	            throw new ArgumentNullException(parameterName);
	        }
	        else if (value == string.Empty)
	        {
	            throw new ArgumentException(parameterName + " cannot be empty.", parameterName);
	        }
	    }

	    public static void IsNotNullOrWhiteSpace(string value, string parameterName)
	    {
	        EnsureParameterName(parameterName, "parameterName");

	        if (value == null)
	        {
	            throw new ArgumentNullException(parameterName);
	        }
	        else if (value.Trim() == string.Empty)
	        {
	            throw new ArgumentException(parameterName);
	        }
	    }

	    private static void EnsureParameterName(string value, string parameterName)
	    {
	        if (value == null)
	            throw new ArgumentNullException(string.Format("Could not call GuardAgainstUtility.IsNotNullOrWhitespace with null {0}.", parameterName));

	        if (value.Trim() == "")
	            throw new ArgumentException(string.Format("Could not call GuardAgainstUtility.IsNotNullOrWhitespace with empty {0}.", parameterName));
	    }
	}
}
