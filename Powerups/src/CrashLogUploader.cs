/*
 * Sends crash data to remote endpoints as a form post, from Unity coroutines. Upload(object)
 * passes strings and byte arrays to their own overloads, and byte data is Base64-encoded first.
 * Each overload builds a form holding device and build details through CreateForm, then UploadForm
 * tries the endpoints in order until one replies without an error.
 */
using UnityEngine;
using System.Collections;

public class CrashLogUploader
{

    public static IEnumerator Upload(System.Object data)
    {
        // A value that is neither a string nor a byte array sends nothing.
        if (data is string)
        {
            yield return Upload(data as string);
        }
        else if (data is byte[])
        {
            yield return Upload(data as byte[]);
        }
    }

    public static IEnumerator Upload(byte[] data)
    {
        WWWForm form = CreateForm();
        // Base64 lets binary data travel as a text form field.
        form.AddField("data", System.Convert.ToBase64String(data));

        yield return UploadForm(form);
    }

    public static IEnumerator Upload(string data)
    {
        WWWForm form = CreateForm();
        form.AddField("data", data);

        yield return UploadForm(form);
    }

    private static WWWForm CreateForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("gamename", "com.example.pororo");
        form.AddField("gameversion", GameVersion.APP_VERSION);
        form.AddField("deviceid", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform", Application.platform.ToString());
        form.AddField("devicemodel", SystemInfo.deviceModel);
        form.AddField("os", SystemInfo.operatingSystem);

        return form;
    }

    private static IEnumerator UploadForm(WWWForm form)
    {
        // The second endpoint is used only when the first reports an error.
        string[] urls = new string[2] { "https://crashlog.example/upload", "https://crashlog-proxy.example/upload" };

        foreach (string url in urls)
        {
            WWW www = new WWW(url, form);
            yield return www;
            // An empty error marks success and stops the loop.
            if (string.IsNullOrEmpty(www.error))
            {
                break;
            }
        }
    }
}
