// Stand-in for UnityEngine.Time: each frame of the loop (Engine.Step) lasts a fixed 1/60 s; game
// time advances by that times timeScale.
namespace UnityEngine
{
	public static class Time
	{
		const float FRAME = 1f / 60f;

		internal static double s_Time;
		static float s_DeltaTime = FRAME, s_TimeScale = 1f;
		static int s_FrameCount;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return (float)s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			s_FrameCount++;
			s_DeltaTime = FRAME * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_DeltaTime = FRAME;
		}
	}
}
