using UnityEngine;
using UnityEngine.UI;

namespace IxviDor
{
	/// <summary>
	/// The run's clock: counts up from a start time, or down to zero as a reverse counter, and
	/// shows the time as mm:ss.
	/// </summary>
	public class FTimer : MonoBehaviour {

		public Text timeText;

		private float currentTime;
		private bool isRunning = false;
		private bool isReverse = false;

		// Update is called once per frame
		void Update () {
			if (isRunning) {
				if (isReverse) {
					currentTime = Mathf.Max (currentTime - Time.deltaTime, 0);
				} else {
					currentTime += Time.deltaTime;
				}
				timeText.text = getFormatedTime (currentTime);
			}
		}

		public void startTimer (float t) {
			currentTime = t;
			isRunning = true;
		}

		public void stopTimer () {
			isRunning = false;
		}

		public void setReverseCounter (float t) {
			isReverse = true;
			startTimer (t);
		}

		/// <summary>
		/// Counts down again from the time it holds.
		/// </summary>
		public void restartReverseCounter () {
			isReverse = true;
			isRunning = true;
		}

		public void unsetReverseCounter () {
			isReverse = false;
		}

		public float getCurrentTime () {
			return currentTime;
		}

		public string getFormatedTime (float seconds) {
			int s = (int)seconds;
			return (s / 60).ToString ("00") + ":" + (s % 60).ToString ("00");
		}
	}
}
