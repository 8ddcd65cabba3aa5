/*
 * Turns its own GameObject off whenever it is enabled; the camera and background fields are not
 * read here.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class RenderBackground : MonoBehaviour
	{
		public tk2dCamera mainCamera;
		public Transform quadTransform;
		public GameObject standaloneBackground;
		
		void OnEnable()
		{
			gameObject.SetActive(false);
		}
	}
}
