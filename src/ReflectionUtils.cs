/*
 * Creates an instance of one of the given types, chosen uniformly at random, passing it the
 * constructor arguments that the callback builds for that type.
 */
using System;
using UnityEngine;

public class ReflectionUtils {
	public delegate object[] ArgsGenerator(Type type);

	private ReflectionUtils() {
	}

	public static BaseType GetRandomImplementation<BaseType>(ArgsGenerator argsGenerator, params Type[] implementations) where BaseType : class {
		if(implementations == null) {
			return null;
		}
		Type type = implementations[UnityEngine.Random.Range(0, implementations.Length)];
		return (BaseType)Activator.CreateInstance(type, argsGenerator(type));
	}
}
