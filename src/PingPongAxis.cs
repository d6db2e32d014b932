/*
 * Oscillates the object along one local axis from its starting position. The offset is direction
 * times PingPong(time*speed, pingPongLength), which stays between 0 and the length.
 */
using UnityEngine;

public class PingPongAxis : MonoBehaviour
{
		public int iAxis;
		public float speed = 1.0f;
		public float pingPongLength;
		public int direction = 1;
		private Vector3 defaultPos;

		void Start ()
		{
				defaultPos = transform.localPosition;
		}

		void Update ()
		{
				// An iAxis of 0, 1 or 2 moves x, y or z. Any other value leaves the object still.
				// For example, with speed 1 and length 2, at time 3 the offset is 1.
				switch (iAxis) {
				case 0:
						transform.localPosition = new Vector3 (defaultPos.x + (direction * (Mathf.PingPong (Time.time * speed, pingPongLength))), defaultPos.y, defaultPos.z);
						break;
				case 1:
						transform.localPosition = new Vector3 (defaultPos.x, defaultPos.y + (direction * Mathf.PingPong (Time.time * speed, pingPongLength)), defaultPos.z);
						break;
				case 2:
						transform.localPosition = new Vector3 (defaultPos.x, defaultPos.y, defaultPos.z + (direction * Mathf.PingPong (Time.time * speed, pingPongLength)));
						break;
				}

		}
}
