/*
 * Holds a single public static string field whose value serves as a key name.
 */
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public class ExtraData
	{
		public static string APPSFLYER_ID = "appsflyer_id";
	}
}
