using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scenes afresh, as a new process would: every static of
/// the game and its stand-ins back to its first value, then the splash loaded.</summary>
public abstract class Play {
	readonly StringWriter output = new StringWriter();

	protected Play() {
		foreach (Type type in typeof(Handler).Assembly.GetTypes().Where(type => !type.ContainsGenericParameters)) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsInitOnly && !field.IsLiteral) {
					field.SetValue(null, null);
				}
			}
			if (type.TypeInitializer != null) {
				// A type initializer runs once a process; called from a dynamic method it runs again.
				DynamicMethod initializer = new DynamicMethod("initialize", null, Type.EmptyTypes, type.Module, true);
				initializer.GetILGenerator().Emit(OpCodes.Call, type.TypeInitializer);
				initializer.GetILGenerator().Emit(OpCodes.Ret);
				initializer.Invoke(null, null);
			}
		}
		Console.SetOut(output);
		Program.Start();
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			Program.Command(command);
		}
	}

	/// <summary>Runs frames until the level time reaches the second.</summary>
	protected static void At(float second) {
		while (Time.timeSinceLevelLoad < second) {
			Engine.Frame();
		}
	}

	/// <summary>What was written since the last call.</summary>
	protected string Said() {
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected static T Find<T>() {
		return Object.FindObjectOfType<T>();
	}

	protected static MainMenu Menu() {
		Run("wait 3.1");
		return Find<MainMenu>();
	}

	protected static Handler Game() {
		Run("wait 3.1", "call startpressed", "wait 0.1");
		return Find<Handler>();
	}

	/// <summary>Takes the enemy cars off the track, so that none runs into the player.</summary>
	protected static void Calm(Handler handler) {
		foreach (GameObject car in handler.total_cars.Skip(1)) {
			car.SetActive(false);
		}
	}

	/// <summary>Shows the thing, parts it from everything and puts it on the other object, as
	/// driving into it does.</summary>
	protected static void Touch(GameObject thing, GameObject other) {
		thing.SetActive(true);
		thing.transform.position = new Vector3(1000, 0, 0);
		Engine.Frame();
		thing.transform.position = other.transform.position;
		Engine.Frame();
	}

	protected static void Crash(Handler handler) {
		Touch(handler.total_cars[1], handler.total_cars[0]);
	}
}
