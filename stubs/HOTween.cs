// Stand-in for the HOTween tween library (Holoville.HOTween): moves a target's field or property over scaled time, stepped by the engine each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Only two ease types exist in this stub; the HOTween library defines many more, so a project
	/// that uses any other ease type will not compile against it.
	/// </summary>
	public enum EaseType { Linear, EaseOutQuart }

	public class TweenParms
	{
		internal List<string> names = new List<string>();
		internal List<object> ends = new List<object>();
		internal EaseType ease = EaseType.Linear;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string property, object endValue) { names.Add(property); ends.Add(endValue); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public abstract class TweenBase
	{
		public bool isComplete, killed;
		// Advances by dt; returns the time left over once complete, or -1 while still running.
		internal abstract float Advance(float dt);
		internal abstract bool TargetGone();
		public void Kill() { killed = true; }
	}

	public class Tweener : TweenBase
	{
		object target;
		float duration, elapsed;
		TweenParms parms;
		MemberInfo[] members;
		object[] starts;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			members = new MemberInfo[parms.names.Count];
			for (int i = 0; i < members.Length; i++)
			{
				Type type = target.GetType();
				members[i] = (MemberInfo)type.GetProperty(parms.names[i], BindingFlags.Public | BindingFlags.Instance) ?? type.GetField(parms.names[i], BindingFlags.Public | BindingFlags.Instance);
			}
		}

		internal override bool TargetGone() { return target is UnityEngine.Object && (target as UnityEngine.Object) == null; }

		internal override float Advance(float dt)
		{
			if (starts == null)
			{
				starts = new object[members.Length];
				for (int i = 0; i < members.Length; i++) starts[i] = Get(members[i]);
			}
			elapsed += dt;
			if (elapsed >= duration)
			{
				Complete();
				return elapsed - duration;
			}
			float t = elapsed / duration;
			if (parms.ease == EaseType.EaseOutQuart) t = 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
			for (int i = 0; i < members.Length; i++) Set(members[i], Lerp(starts[i], parms.ends[i], t));
			return -1;
		}

		public void Complete()
		{
			if (isComplete || killed) return;
			isComplete = true;
			for (int i = 0; i < members.Length; i++) Set(members[i], parms.ends[i]);
			if (parms.onComplete != null) parms.onComplete();
		}

		object Get(MemberInfo m)
		{
			return m is PropertyInfo ? ((PropertyInfo)m).GetValue(target) : ((FieldInfo)m).GetValue(target);
		}

		void Set(MemberInfo m, object value)
		{
			Type type = m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType;
			if (type == typeof(float)) value = Convert.ToSingle(value);
			if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, value);
			else ((FieldInfo)m).SetValue(target, value);
		}

		static object Lerp(object a, object b, float t)
		{
			if (a is Vector3) return Vector3.Lerp((Vector3)a, (Vector3)b, t);
			if (a is Quaternion) return Quaternion.Lerp((Quaternion)a, (Quaternion)b, t);
			if (a is Color) return Color.Lerp((Color)a, (Color)b, t);
			float fa = Convert.ToSingle(a), fb = Convert.ToSingle(b);
			return fa + (fb - fa) * t;
		}
	}

	public class Sequence : TweenBase
	{
		List<Tweener> tweens = new List<Tweener>();
		int index;

		public void Append(Tweener tween) { HOTween.running.Remove(tween); tweens.Add(tween); }

		public void Play() { if (!HOTween.running.Contains(this)) HOTween.running.Add(this); }

		internal override bool TargetGone() { return index < tweens.Count && tweens[index].TargetGone(); }

		internal override float Advance(float dt)
		{
			for (; index < tweens.Count; index++)
			{
				Tweener t = tweens[index];
				if (t.isComplete || t.killed) continue;
				dt = t.Advance(dt);
				if (dt < 0) return -1;
			}
			isComplete = true;
			return dt;
		}
	}

	public static class HOTween
	{
		internal static List<TweenBase> running = new List<TweenBase>();

		public static void Init() { }

		public static Tweener To(object target, float duration, string property, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(property, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms);
			running.Add(t);
			return t;
		}

		// Called by the engine once a frame: advances every running tween by Time.deltaTime.
		public static void Step()
		{
			foreach (TweenBase t in running.ToArray())
			{
				if (t.killed || t.isComplete || t.TargetGone() || t.Advance(Time.deltaTime) >= 0) running.Remove(t);
			}
		}

		public static void KillAll()
		{
			foreach (TweenBase t in running) t.killed = true;
			running.Clear();
		}
	}
}
