// Stand-in for Unity's WWW, WWWForm, AssetBundle, AssetBundleManifest and Caching. WWW makes real HTTP requests with
// HttpClient (which honours http_proxy) and reads file://, jar:file:// and plain paths from disk. A coroutine that
// yields a WWW waits for it: WWW is an IEnumerator whose MoveNext is true until the request is done.
// An asset bundle here is a folder of files, or a text file listing asset names (files of those names lie beside it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();

		public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public byte[] data { get { return Encoding.UTF8.GetBytes(m_Data.ToString()); } }

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			if (m_Data.Length > 0) m_Data.Append('&');
			m_Data.Append(HttpUtility.UrlEncode(fieldName, e)).Append('=').Append(HttpUtility.UrlEncode(value ?? "", e));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IEnumerator, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		string m_LocalPath;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			m_LocalPath = LocalPath(url);
			if (m_LocalPath != null) { ReadFile(); return; }
			Task.Run(() => Send(postData, headers));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd() : ""; } }

		public AssetBundle assetBundle
		{
			get { return m_Done && m_Error == null ? new AssetBundle(m_LocalPath, m_LocalPath == null ? text : null) : null; }
		}

		public void Dispose() { }

		// IEnumerator: a coroutine yielding this waits while the request runs (Unity's keepWaiting).
		public object Current { get { return null; } }
		public bool MoveNext() { return !m_Done; }
		public void Reset() { }

		// file://, jar:file://...!/... (the archive read as a folder) and plain paths are local files.
		static string LocalPath(string url)
		{
			if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase)) url = url.Substring(4).Replace("!/", "/");
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(url.Substring(7));
			return url.Contains("://") ? null : url;
		}

		void ReadFile()
		{
			try
			{
				if (!Directory.Exists(m_LocalPath)) m_Bytes = File.ReadAllBytes(m_LocalPath);
			}
			catch (Exception e)
			{
				m_Error = "Couldn't open file " + m_LocalPath + ": " + e.Message;
			}
			m_Done = true;
		}

		// Only loopback is reached: with neither the address nor the proxy on this machine the request is refused.
		async Task Send(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(m_Url);
				Uri via = HttpClient.DefaultProxy.IsBypassed(uri) ? uri : HttpClient.DefaultProxy.GetProxy(uri) ?? uri;
				if (!IsLoopback(via)) throw new InvalidOperationException("refused: only 127.0.0.1 is reachable (set http_proxy)");
				HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (var h in headers)
					{
						string name = h.Key == "UserAgent" ? "User-Agent" : h.Key;
						if (request.Content != null && name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove(name);
							request.Content.Headers.TryAddWithoutValidation(name, h.Value);
						}
						else request.Headers.TryAddWithoutValidation(name, h.Value);
					}
				}
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}

		static bool IsLoopback(Uri uri)
		{
			IPAddress ip;
			return uri.IsLoopback || (IPAddress.TryParse(uri.Host, out ip) && IPAddress.IsLoopback(ip));
		}
	}

	public class AssetBundle : Object
	{
		readonly string m_Dir;
		readonly string[] m_Names;

		public AssetBundle() { m_Names = new string[0]; }

		// A folder: its files are the assets. A list (the file's or the download's text): one asset name a line.
		internal AssetBundle(string path, string listing)
		{
			if (path != null && Directory.Exists(path)) { m_Dir = path; m_Names = Array.ConvertAll(Directory.GetFiles(path), Path.GetFileName); return; }
			if (path != null) { m_Dir = Path.GetDirectoryName(Path.GetFullPath(path)); listing = File.ReadAllText(path); }
			m_Names = (listing ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		// "AssetBundleManifest" is the manifest listing this bundle's names; any other name a TextAsset read from the
		// file of that name (with or without extension), or null.
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

		public Object LoadAsset(string name, Type type)
		{
			if (name == "AssetBundleManifest") return new AssetBundleManifest(m_Names) { name = name };
			string file = FindFile(name);
			if (file == null || !type.IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileNameWithoutExtension(name);
			return asset;
		}

		public Object[] LoadAllAssets() { return LoadAllAssets<Object>(); }

		// TextAssets from the files present; for other asset types (not GameObject or components) a blank one per name.
		public T[] LoadAllAssets<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (string n in m_Names)
			{
				Object o = LoadAsset(n, typeof(T));
				if (o == null && typeof(T) != typeof(Object) && !typeof(TextAsset).IsAssignableFrom(typeof(T))
					&& !typeof(GameObject).IsAssignableFrom(typeof(T)) && !typeof(Component).IsAssignableFrom(typeof(T)))
				{
					o = (Object)Activator.CreateInstance(typeof(T));
					o.name = Path.GetFileNameWithoutExtension(n);
				}
				if (o is T) list.Add((T)o);
			}
			return list.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects) { }

		string FindFile(string name)
		{
			if (m_Dir == null || !Directory.Exists(m_Dir)) return null;
			string f = Path.Combine(m_Dir, name);
			if (File.Exists(f)) return f;
			string[] found = Directory.GetFiles(m_Dir, Path.GetFileName(name) + ".*");
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class AssetBundleManifest : Object
	{
		readonly string[] m_Bundles;

		public AssetBundleManifest() { m_Bundles = new string[0]; }
		internal AssetBundleManifest(string[] bundles) { m_Bundles = bundles; }

		public string[] GetAllAssetBundles() { return (string[])m_Bundles.Clone(); }
	}

	// No cache is kept: bundles are read from where they are each time.
	public static class Caching
	{
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		public static bool CleanCache() { return true; }
	}
}
