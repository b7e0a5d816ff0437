/*
 * Calls Android Java APIs through Unity's JNI bridge to read storage paths, launch an APK install,
 * check a permission and read the OS release string. Each method catches any exception, including
 * those raised outside Android. Failures come back as an empty string or false.
 */
using UnityEngine;

public class UtilAndoird
{
    const string TAG = "UtilAndoird-> ";

	/// <summary>
	/// These permission names are meant to be passed to GetPermission.
	/// </summary>
	public const string PERMISSION_RECORD_AUDIO = "android.permission.RECORD_AUDIO";
    public const string PERMISSION_READ_CONTACTS = "android.permission.READ_CONTACTS";
    //获取SDCard目录 
    public static string GetExternalStorageDirectory()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
            // Calls the static Environment.getExternalStorageDirectory and then getPath on the
            // returned File object.
            AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
            string path = jo.Call<string>("getPath");
            return path;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("UtilAndoird-> Error in GetExternalStorageDirectory:" + ex.ToString());
            return string.Empty;
        }

    }

    //获取缓存目录
    public static string GetDownloadCacheDirectory()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
            AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getDownloadCacheDirectory");
            string path = jo.Call<string>("getPath");
            return path;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("UtilAndoird-> Error in GetDownloadCacheDirectory:" + ex.ToString());
            return string.Empty;
        }

    }

    //安装apk
    public static bool InstallAPK(string sPath)
    {
        try
        {
            // Builds an ACTION_VIEW intent for the file with the package-archive MIME type and
            // starts it from Unity's current activity.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string ACTION_VIEW = intentClass.GetStatic<string>("ACTION_VIEW");
            int FLAG_ACTIVITY_NEW_TASK = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
            AndroidJavaObject uriFileObj = new AndroidJavaObject("java.io.File", sPath);
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            // fromFile produces a file URI for the given path.
            AndroidJavaObject uriObj = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriFileObj);
            intentObj.Call<AndroidJavaObject>("setDataAndType", uriObj, "application/vnd.android.package-archive");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            
            currentActivity.Call("startActivity", intentObj); 
            
            // True only means startActivity returned without an exception, not that the package
            // was installed.
            return true;
        }
        catch (System.Exception ex)
        {
            string sError = "Error:" + ex.Message + " -- " + ex.StackTrace;
            Debug.LogError(TAG + sError);
            return false;
        }
    }

    //获得权限
    public static bool GetPermission(string sPermission)
    {
        try
        {
            AndroidJavaClass jClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jActivity = jClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject manager = jActivity.Call<AndroidJavaObject>("getPackageManager");
            int PERMISSION_GRANTED = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("PERMISSION_GRANTED");
            // This only checks the permission against this app's bundle identifier and never
            // requests it; only an exact match with PERMISSION_GRANTED counts.
            int hasPerm = manager.Call<int>("checkPermission", sPermission, Application.bundleIdentifier);
            if (PERMISSION_GRANTED == hasPerm)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("UtilAndoird-> Error in GetPermission:"+sPermission+",," + ex.ToString());
            return false;
        }

       
    }

    //获得系统版本号,如果失败，会返回string.empty
    public static string GetSystemVersion()
    {
        try
        {
             // The $ form names the nested Build.VERSION class, and RELEASE holds the user-visible
             // version string.
             AndroidJavaClass jc = new AndroidJavaClass("android.os.Build$VERSION");


             string sReleaseID = jc.GetStatic<string>("RELEASE");
             return sReleaseID;

        }
       catch (System.Exception ex)
        {
            
        }

        // This is reached only when the JNI call throws; the exception is discarded without
        // logging.
        return string.Empty;

    }


}
