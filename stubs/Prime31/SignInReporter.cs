// Part of the Google Play Games stand-in: reports a sign-in on the frame after it was asked for,
// as the service answers later.
using UnityEngine;

namespace Prime31
{
	internal class SignInReporter : MonoBehaviour
	{
		private void Update()
		{
			Destroy(gameObject);
			PlayGameServices.FinishSignIn();
		}
	}
}
