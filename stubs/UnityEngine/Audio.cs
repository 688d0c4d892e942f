// Stand-in for the Unity engine's audio: a clip holds samples, a source plays on through the
// frames, and GetSpectrumData is the magnitude spectrum of the clip around the play position.
using System;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object
	{
		internal float[] data = new float[0];
		public int frequency { get; private set; }
		public int samples { get { return data.Length; } }
		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

		/// <summary>
		/// Channels and stream are ignored: every clip here holds one track.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, data = new float[lengthSamples], frequency = frequency };
		}
		public bool SetData(float[] samples, int offsetSamples)
		{
			Array.Copy(samples, 0, data, offsetSamples, Math.Min(samples.Length, data.Length - offsetSamples));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		float _time;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>A new clip starts from its beginning.</summary>
		public AudioClip clip { get { return _clip; } set { _clip = value; _time = 0; } }
		public float time { get { return _time; } set { _time = _clip == null ? 0 : Mathf.Clamp(value, 0, _clip.length); } }

		/// <summary>Plays from the current time.</summary>
		public void Play() { if (_clip != null && enabled) isPlaying = true; }
		public void Pause() { isPlaying = false; }

		internal override void EngineUpdate(float deltaTime)
		{
			if (!isPlaying || !enabled) return;
			_time += deltaTime * pitch;
			if (_time < _clip.length) return;
			if (loop && _clip.length > 0) _time %= _clip.length;
			else { _time = 0; isPlaying = false; }
		}

		/// <summary>Magnitudes of the first samples.Length bins of a transform over twice as many clip samples centred on the play position.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// The channel argument is ignored, and the length is not checked to be a power of two,
			// which Unity requires.
			int n = samples.Length * 2;
			double[] re = new double[n], im = new double[n];
			if (_clip != null && isPlaying && _clip.samples > 0)
			{
				int start = (int)(_time * _clip.frequency) - n / 2;
				for (int i = 0; i < n; i++)
				{
					int k = ((start + i) % _clip.samples + _clip.samples) % _clip.samples;
					double x = 2 * Math.PI * i / (n - 1);
					// Blackman-Harris weights are applied whatever window is passed, unlike Unity,
					// which uses the given window.
					double w = 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
					re[i] = _clip.data[k] * volume * w;
				}
				Fft(re, im);
			}
			for (int i = 0; i < samples.Length; i++) samples[i] = (float)(Math.Sqrt(re[i] * re[i] + im[i] * im[i]) / samples.Length);
		}

		static void Fft(double[] re, double[] im)
		{
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) { double t = re[i]; re[i] = re[j]; re[j] = t; t = im[i]; im[i] = im[j]; im[j] = t; }
			}
			for (int len = 2; len <= n; len <<= 1)
			{
				double a = -2 * Math.PI / len;
				for (int i = 0; i < n; i += len)
					for (int k = 0; k < len / 2; k++)
					{
						double wr = Math.Cos(a * k), wi = Math.Sin(a * k);
						int p = i + k, q = i + k + len / 2;
						double xr = re[q] * wr - im[q] * wi, xi = re[q] * wi + im[q] * wr;
						re[q] = re[p] - xr; im[q] = im[p] - xi;
						re[p] += xr; im[p] += xi;
					}
			}
		}
	}
}
