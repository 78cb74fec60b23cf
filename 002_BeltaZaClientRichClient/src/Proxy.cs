/*
 * Sets the proxy for SOAP web service clients and for plain requests. It uses either the system
 * default proxy with the logged-on user's credentials, or an explicit proxy built from a user
 * name, password and domain. The parameterless AssignProxy and RetrieveRequestProxy read those
 * values from GlobalVariables, decrypt the password and pass them on. The shared builder returns
 * null when no credentials are given or when no proxy applies to the URL.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;
using BeltaZa.Framework.Universal.Encryption;

namespace BeltaZa.Client.RichClient
{
	/// <summary>
	/// Assigns proxy settings to web service clients and requests.
	/// </summary>
	public class Proxy
	{
		/// <summary>
		/// Returns false and leaves the client's proxy unchanged when given null.
		/// </summary>
		private static bool SetDefaultWebProxyCredentials(SoapHttpClientProtocol ws, IWebProxy proxyObject)
		{
			if (proxyObject == null) 
			{
				return false;
			}
			ws.Proxy = proxyObject;
			ws.PreAuthenticate = true;
			ws.AllowAutoRedirect = true;
			return true;
		}

		private static IWebProxy CreateWebProxyWithCredentials(string sUrl, string ProxyUserName, string ProxyUserPassword, string ProxyUserDomain)
		{
			string sAuthType = string.Empty;

			if (string.IsNullOrEmpty(ProxyUserName) || string.IsNullOrEmpty(ProxyUserPassword)) 
			{
				return null;
			}
			IWebProxy webProxyWCredentials;

			IWebProxy defaultWebProxy = GetStandardProxy();
			Uri requestProxy = defaultWebProxy.GetProxy(new Uri(sUrl));
			string requestProxyString = requestProxy.AbsoluteUri;

			// GetProxy returns the destination itself when the default proxy bypasses it, so equal
			// URIs mean there is no proxy to authenticate against.
			if (requestProxyString == new Uri(sUrl).AbsoluteUri) return null;

			webProxyWCredentials = new WebProxy(requestProxyString, true);

			// The user name may carry an authentication scheme after a bar, as in "user|NTLM".
			// Callers here pass only the part before the bar, so the split gives one element and
			// the scheme is read from GlobalVariables.ProxyUsername instead.
			string[] userNameArray = ProxyUserName.Split('|');
			if (userNameArray.Length < 2)
			{
				userNameArray = GlobalVariables.ProxyUsername.Split('|');
			}
			if (userNameArray.Length > 1)
			{
				sAuthType = userNameArray[1];
			}
			else
			{
				sAuthType = string.Empty;
			}
            // Any scheme other than Basic, such as NTLM, is registered in a CredentialCache for
            // the proxy URI together with the domain. Basic or no scheme gives a plain credential
            // without the domain.
            if (!string.IsNullOrEmpty(sAuthType) && sAuthType.ToLower() != "basic")
			{
				CredentialCache credentialCache = new CredentialCache();
                credentialCache.Add(new Uri(requestProxyString),sAuthType,new NetworkCredential(userNameArray[0],ProxyUserPassword,ProxyUserDomain));
				webProxyWCredentials.Credentials = credentialCache;
			}
			else
			{
				webProxyWCredentials.Credentials = new NetworkCredential(userNameArray[0],ProxyUserPassword);
			}
			return webProxyWCredentials;
		}

		private static IWebProxy GetStandardProxy()
		{
			return WebRequest.DefaultWebProxy;
		}

		public static void AssignProxy(SoapHttpClientProtocol ws, string user, string password, string domain)
		{
			// To avoid intercepting problems with middleware or IIS.
			ServicePointManager.Expect100Continue  = false;

			// If both are empty, the client gets the system proxy, default credentials and a
			// 180000 ms timeout. Otherwise, if no proxy is built, the client keeps its current
			// proxy and timeout.
			if (user == string.Empty && password == string.Empty)
			{
				ws.Proxy = GetStandardProxy();
				ws.Timeout = GetStandardTimeout();
				ws.Proxy.Credentials = CredentialCache.DefaultCredentials;
			}
			else
			{
				IWebProxy proxyObject = CreateWebProxyWithCredentials(ws.Url, user, password, domain);
				SetDefaultWebProxyCredentials(ws, proxyObject);
			}
		}

		public static void AssignProxy(SoapHttpClientProtocol ws)
		{
			if (GlobalVariables.ProxyUsername != string.Empty && GlobalVariables.ProxyPassword != string.Empty) 
			{
				AssignProxy(
					ws, 
					GlobalVariables.ProxyUsername.Split('|')[0], 
					Encryption.Decrypt(GlobalVariables.ProxyPassword  ,"ENCRYPTION_KEY_PLACEHOLDER"),
					GlobalVariables.ProxyDomain);
			}
			else 
			{
				AssignProxy(ws ,string.Empty, string.Empty, string.Empty);
			}
		}

		public static IWebProxy RetrieveRequestProxy(string url)
		{
			IWebProxy proxy = null;

			if (GlobalVariables.ProxyUsername != string.Empty && GlobalVariables.ProxyPassword != string.Empty) 
			{
				proxy = CreateWebProxyWithCredentials(
					url, GlobalVariables.ProxyUsername.Split('|')[0], Encryption.Decrypt(GlobalVariables.ProxyPassword, "ENCRYPTION_KEY_PLACEHOLDER"), GlobalVariables.ProxyDomain);
			}
			// Reached when no credentials are stored or the builder returned null, for example
			// because the URL bypasses the proxy.
			if (proxy == null) 
			{
				proxy = GetStandardProxy();
				proxy.Credentials = CredentialCache.DefaultCredentials;
			}
			return proxy;
		}

		private static int GetStandardTimeout()
		{
			// 3 minutes, in milli seconds, 3 * 60 *1000 = 180000
			return 180000;
		}
	}
}
