using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// HTTP GET requests: the body of the reply is handed to the callback on the main thread, in a
/// later frame. A failed request is logged and the callback is not called.
/// </summary>
public class HttpHelper : MonoBehaviourSingleton<HttpHelper>
{
    static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public void GetRequest(string url, Action<string> callback, Dictionary<string, string> headers)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
        foreach (KeyValuePair<string, string> header in headers)
        {
            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
        StartCoroutine(WaitForReply(_client.SendAsync(request).ContinueWith(t => t.Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result), callback));
    }

    IEnumerator WaitForReply(Task<string> reply, Action<string> callback)
    {
        while (!reply.IsCompleted)
        {
            yield return null;
        }
        if (reply.IsFaulted)
        {
            Debug.LogError("GetRequest failed: " + reply.Exception.GetBaseException().Message);
            yield break;
        }
        callback(reply.Result);
    }
}
