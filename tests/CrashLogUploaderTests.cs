/*
 * Checks that CrashLogUploader posts a log to its first address and goes on to the second only
 * when the first fails, using registered WWW responders that record each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CrashLogUploaderTests
{
	private GameScene scene = TestGame.NewScene();
	private List<string> requests = new List<string>();
	private List<WWWForm> forms = new List<WWWForm>();

	private void Respond(string url, bool fail)
	{
		// A responder that throws makes the WWW request end with an error, which is how the first
		// address is made to fail.
		WWW.responders[url] = delegate(WWWForm form)
		{
			requests.Add(url + " " + form.fields["data"]);
			forms.Add(form);
			if (fail)
			{
				throw new Exception("503");
			}
		};
	}

	[Fact]
	public void BytesGoAsBase64ToTheSecondAddressWhenTheFirstFails()
	{
		Respond("https://crashlog.example/upload", true);
		Respond("https://crashlog-proxy.example/upload", false);
		scene.mainGame.StartCoroutine(CrashLogUploader.Upload((object)new byte[] { 1, 2, 3 }));
		TestGame.RunFrames(3);

		// The bytes 1, 2, 3 go to both addresses as the Base64 text AQID, along with the version,
		// device and platform fields.
		Assert.Equal(new List<string> { "https://crashlog.example/upload AQID", "https://crashlog-proxy.example/upload AQID" }, requests);
		Assert.All(forms, delegate(WWWForm form)
		{
			Assert.Equal(GameVersion.APP_VERSION, form.fields["gameversion"]);
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, form.fields["deviceid"]);
			Assert.Equal(Application.platform.ToString(), form.fields["platform"]);
		});
	}

	[Fact]
	public void TextStopsAtTheFirstAddressThatTakesIt()
	{
		Respond("https://crashlog.example/upload", false);
		Respond("https://crashlog-proxy.example/upload", false);
		scene.mainGame.StartCoroutine(CrashLogUploader.Upload((object)"stack trace"));
		scene.mainGame.StartCoroutine(CrashLogUploader.Upload((object)42));
		TestGame.RunFrames(3);

		// The string goes to the first address only, and the number 42 is expected to send nothing
		// at all.
		Assert.Equal(new List<string> { "https://crashlog.example/upload stack trace" }, requests);
	}
}
