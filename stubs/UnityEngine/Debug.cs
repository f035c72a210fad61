// Stand-in for UnityEngine.Debug: log lines go to the console and to Engine.LogMessage.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Engine.Write(Text(message), "Log"); }
		public static void LogError(object message) { Engine.Write(Text(message), "Error"); }

		public static void LogException(Exception exception)
		{
			// The trace down to the callback, without the frames of the reflection call.
			string trace = exception.StackTrace ?? "";
			int cut = trace.IndexOf("   at System.Reflection.", StringComparison.Ordinal);
			int stub = trace.IndexOf("   at InvokeStub_", StringComparison.Ordinal);
			if (stub >= 0 && (cut < 0 || stub < cut)) cut = stub;
			if (cut >= 0) trace = trace.Substring(0, cut);
			Engine.Write(exception.GetType().Name + ": " + exception.Message + "\n" + trace.TrimEnd(), "Exception");
		}
	}
}
