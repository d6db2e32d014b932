// The level scenes Level_1 to Level_30, built in code.
using UnityEngine;

namespace Host
{
	public static class Levels
	{
		public static void Build(int level)
		{
			Scenes.Common();
		}
	}
}
