// Stand-in for iTween: not iTween, only the calls that the game's scripts make. ScaleTo sets the
// scale it is given at once; there is no animation to stop.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		target.transform.localScale = new Vector3(args.ContainsKey("x") ? System.Convert.ToSingle(args["x"]) : s.x,
			args.ContainsKey("y") ? System.Convert.ToSingle(args["y"]) : s.y, args.ContainsKey("z") ? System.Convert.ToSingle(args["z"]) : s.z);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		target.transform.localScale = scale;
	}

	public static void Stop(GameObject target)
	{
	}
}
