/*
 * Static argument guards that throw ArgumentNullException or ArgumentException carrying the
 * parameter name. NotEmpty checks its own name argument first, so a null name throws before the
 * value is examined.
 */
using System;

public class AssertUtils
{
	public static void NotNull(object argument, string name)
	{
		if (argument == null)
		{
			throw new ArgumentNullException(name);
		}
	}

	public static void NotEmpty(string argument, string argumentName)
	{
		NotNull(argumentName, "argumentName");
		NotNull(argument, argumentName);
		if (argument.Length == 0)
		{
			throw new ArgumentException(argumentName + " can\'t be empty.", argumentName);
		}
	}

	public static void IsValidArg(bool condition, string argumentName)
	{
		if (!condition)
		{
			throw new ArgumentException("Invalid argument value.", argumentName);
		}
	}
}
