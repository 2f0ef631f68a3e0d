using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// HTTP GET requests: the body of the reply is handed to the callback on the main thread in the
/// next frame. A failed request is logged and the callback is not called.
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
        string body;
        try
        {
            HttpResponseMessage response = _client.Send(request).EnsureSuccessStatusCode();
            body = response.Content.ReadAsStringAsync().Result;
        }
        catch (Exception e)
        {
            Debug.LogError("GetRequest failed: " + e.Message);
            return;
        }
        StartCoroutine(Reply(body, callback));
    }

    IEnumerator Reply(string body, Action<string> callback)
    {
        yield return null;
        callback(body);
    }
}
