/*
 * Callback contract that receives an integer result for each of two permission requests.
 */
namespace AppodealAds.Unity.Common
{
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(int result);

		void accessCoarseLocationResponse(int result);
	}
}
