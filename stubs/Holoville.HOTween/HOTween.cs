// Replacement for the HOTween tween library (no package is served): To with a property name or
// TweenParms (Prop, Ease, OnComplete), Tweener.Complete/Kill, Sequence.Append/Play, Init.
// Tweens Vector3 and Quaternion properties of their target each frame on scaled time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only three ease types exist here, far fewer than HOTween offers.
	/// </summary>
	public enum EaseType { Linear, EaseOutQuad, EaseOutQuart }

	public class TweenParms
	{
		internal string property;
		internal object endValue;
		internal EaseType ease = EaseType.EaseOutQuad;
		internal Action onComplete;
		public TweenParms Prop(string propertyName, object endValue) { property = propertyName; this.endValue = endValue; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
	}

	public abstract class ABSTweenComponent
	{
		internal bool killed;
		/// <summary>Advances by dt; true once finished.</summary>
		internal abstract bool Advance(float dt);
	}

	public class Tweener : ABSTweenComponent
	{
		readonly object _target;
		readonly PropertyInfo _property;
		readonly TweenParms _parms;
		readonly float _duration;
		object _start;
		float _elapsed;
		bool _finished;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_target = target; _duration = duration; _parms = parms;
			_property = target.GetType().GetProperty(parms.property);
			if (_property == null) throw new ArgumentException("HOTween: " + target.GetType().Name + " has no property " + parms.property);
		}

		bool TargetGone { get { UnityEngine.Object o = _target as UnityEngine.Object; return (object)o != null && o == null; } }

		internal override bool Advance(float dt)
		{
			if (_finished || killed || TargetGone) return true;
			if (_start == null) _start = _property.GetValue(_target);
			_elapsed += dt;
			float t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
			Apply(Eased(t));
			if (t < 1) return false;
			_finished = true;
			if (_parms.onComplete != null) _parms.onComplete();
			return true;
		}

		float Eased(float t)
		{
			switch (_parms.ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseOutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
				default: return 1 - (1 - t) * (1 - t);
			}
		}

		void Apply(float e)
		{
			object end = _parms.endValue;
			// Only Vector3 and Quaternion end values are applied. Any other type, such as a float
			// or a Color, which HOTween can tween, is left unchanged here, though the tween still
			// runs and completes.
			if (end is Vector3) _property.SetValue(_target, Vector3.LerpUnclamped((Vector3)_start, (Vector3)end, e));
			else if (end is Quaternion) _property.SetValue(_target, Quaternion.Lerp((Quaternion)_start, (Quaternion)end, e));
		}

		/// <summary>Jumps to the end value at once.</summary>
		public void Complete()
		{
			if (_finished || killed || TargetGone) return;
			if (_start == null) _start = _property.GetValue(_target);
			Apply(1);
			_finished = true;
		}

		public void Kill() { killed = true; }
	}

	/// <summary>Plays its tweens one after another.</summary>
	public class Sequence : ABSTweenComponent
	{
		readonly List<Tweener> _items = new List<Tweener>();
		int _current;

		public void Append(Tweener tweener) { HOTween.running.Remove(tweener); _items.Add(tweener); }
		public void Play() { HOTween.Run(this); }

		internal override bool Advance(float dt)
		{
			while (_current < _items.Count && !killed)
			{
				if (!_items[_current].Advance(dt)) return false;
				_current++;
				dt = 0;
			}
			return true;
		}
	}

	public static class HOTween
	{
		internal static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

		/// <summary>
		/// Init does nothing in this stub. The driving object is created by Run on the first tween
		/// instead.
		/// </summary>
		public static void Init() { }

		public static Tweener To(object target, float duration, string property, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(property, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms);
			Run(t);
			return t;
		}

		internal static void Run(ABSTweenComponent tween)
		{
			running.Add(tween);
			if (GameObject.Find("HOTween") == null) new GameObject("HOTween").AddComponent<HOTweenDriver>();
		}

		internal static void Update(float dt)
		{
			foreach (ABSTweenComponent t in running.ToArray())
				if (t.Advance(dt)) running.Remove(t);
		}
	}

	/// <summary>The hidden object that steps the tweens each frame.</summary>
	public class HOTweenDriver : MonoBehaviour
	{
		void Update() { HOTween.Update(Time.deltaTime); }
	}
}
