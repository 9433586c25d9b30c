// Stand-in for LeanTween, the tween library, which no registry here serves: a tween puts the object at
// its end value at once, and a ping-pong loop brings it back to where it started.
using System;
using UnityEngine;

public enum LeanTweenType { easeInOutQuad, easeOutElastic }

public class LTDescr
{
	readonly Action back;
	internal LTDescr(Action back) { this.back = back; }
	public LTDescr setEase(LeanTweenType ease) => this;
	public LTDescr setLoopCount(int count) => this;

	public LTDescr setLoopPingPong()
	{
		back();
		return this;
	}
}

public static class LeanTween
{
	public static LTDescr scale(GameObject obj, Vector3 to, float time)
	{
		Transform t = obj.transform;
		Vector3 from = t.localScale;
		t.localScale = to;
		return new LTDescr(() => t.localScale = from);
	}

	public static LTDescr moveLocalX(GameObject obj, float to, float time)
	{
		Transform t = obj.transform;
		Vector3 from = t.localPosition;
		t.localPosition = new Vector3(to, from.y, from.z);
		return new LTDescr(() => t.localPosition = from);
	}
}
