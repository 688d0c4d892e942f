// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: Image, Text,
// Slider, Toggle, Button keep their values; a Slider or Toggle set to a new value raises its
// change event, which the host binds as the scene would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		readonly List<Action<T>> _listeners = new List<Action<T>>();
		public void AddListener(Action<T> call) { _listeners.Add(call); }
		public void Invoke(T arg) { foreach (Action<T> l in _listeners.ToArray()) l(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		float _fillAmount = 1;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		float _value;
		public float minValue = 0, maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get { return _value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Toggle : Behaviour
	{
		bool _isOn = true;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn
		{
			get { return _isOn; }
			set { if (value == _isOn) return; _isOn = value; onValueChanged.Invoke(value); }
		}
	}
}
