/*
 * Builds retail portal URLs: GetRetailPortal returns a fixed login page address, and
 * GetRetailPurchasePortal appends a req query parameter carrying the encoded username.
 */
using System;
using System.Web;
using BeltaZa.Framework.Universal.Encryption;

namespace BeltaZa.Framework.Universal.Retail
{
	/// <summary>
	/// Summary description for Gateway.
	/// </summary>
	public class Gateway
	{
		/// <summary>
		/// The username gets "|p" appended and passes through Encryption.XorEncryptDecrypt. The
		/// result is then URL-encoded so it can be placed in the query string.
		/// </summary>
		public static string GetRetailPurchasePortal(String username, String password)
		{
			//Get template
			String gatewayUrl = GetRetailPortal() + "?req=" ;
		
			// Concatenate values
			gatewayUrl += HttpUtility.UrlEncode(Encryption.Encryption.XorEncryptDecrypt(username + "|p"));

			return(gatewayUrl);

		}

		public static string GetRetailPortal()
		{
			//Get template
			String gatewayUrl = "http://www.retail-portal.example/MyAccount/LoginRegister.aspx" ;
			
			return(gatewayUrl);

		}
	}
}
