/*
 * Sends a JSON body by HTTP POST on a pool thread and hands the outcome back as a queued action,
 * so callbacks run only when some thread calls WiWWWManager.DispatchResults. WiWWWManager holds
 * the one HttpClient and the queue that all WiWWW instances share. A 2xx reply reaches
 * OnRequestPostFinishCallback with the body text. A non-2xx reply, a transport failure or a
 * cancellation such as the 10-second timeout reaches OnRequestErrorCallBack. The callback fields
 * are read when the queued action runs, not when the request starts, so a field left null at that
 * time drops the result.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// 一次HTTP请求：以JSON发POST，结果在主线程回调
/// </summary>
public class WiWWW
{
    // (url, 返回的文本)
    public Action<string, string> OnRequestPostFinishCallback;
    // (错误信息, url)
    public Action<string, string> OnRequestErrorCallBack;

    public void RequestPostJson(string strUrl, string strJson)
    {
        // Returns at once without awaiting, so the caller cannot await or cancel the request.
        Task.Run(() => DoPost(strUrl, strJson));
    }

    async Task DoPost(string strUrl, string strJson)
    {
        try
        {
            using (StringContent aContent = new StringContent(strJson, Encoding.UTF8, "application/json"))
            using (HttpResponseMessage aResponse = await WiWWWManager.Client.PostAsync(strUrl, aContent))
            {
                // The body is read before the status check, so error replies are fully read too,
                // but their text is then dropped.
                string strText = await aResponse.Content.ReadAsStringAsync();
                if (aResponse.IsSuccessStatusCode)
                {
                    WiWWWManager.Post(() => OnRequestPostFinishCallback?.Invoke(strUrl, strText));
                }
                else
                {
                    // For example, a 404 with reason "Not Found" gives "404 Not Found".
                    string strError = (int)aResponse.StatusCode + " " + aResponse.ReasonPhrase;
                    WiWWWManager.Post(() => OnRequestErrorCallBack?.Invoke(strError, strUrl));
                }
            }
        }
        catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
        {
            WiWWWManager.Post(() => OnRequestErrorCallBack?.Invoke(e.Message, strUrl));
        }
    }
}

public static class WiWWWManager
{
    public static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    /// <summary>
    /// Concurrent because pool threads enqueue while the dispatching thread dequeues.
    /// </summary>
    private static readonly ConcurrentQueue<Action> m_aResults = new ConcurrentQueue<Action>();

    public static WiWWW GetWWW()
    {
        return new WiWWW();
    }

    public static void Post(Action aResult)
    {
        m_aResults.Enqueue(aResult);
    }

    /// <summary>
    /// 主线程每帧调用：派发已完成请求的回调
    /// </summary>
    public static void DispatchResults()
    {
        Action aResult;
        // Drains until empty, so actions queued during the loop also run in this call; if an
        // action throws, the rest stay queued for the next call.
        while (m_aResults.TryDequeue(out aResult))
        {
            aResult();
        }
    }
}
