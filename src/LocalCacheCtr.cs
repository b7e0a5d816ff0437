/*
 * Saves and loads local cache data under Application.persistentDataPath: the prop tables in
 * DataStorage, a short history of client versions with their news text, and single settings kept
 * in an INI file. Awake on the first instance sets the data path and loads the prop cache into
 * DataStorage at once; the other methods build paths from that field, so they depend on Awake
 * having run first. Each file is named from its EmFileType value, and each settings key from its
 * EmPrefsKey value. Files and settings values go through DESHelp with one shared key, cipher mode
 * and padding, so saving and reading must keep these settings the same.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class LocalCacheCtr : MonoBehaviour {
    private const string TAG = "LocalCacheCtr";
    public static LocalCacheCtr instance;
    public enum EmFileType {
        Prefs,
        ResVersion,
        PropVersion,
        ClientVersion,
    }

    //配置本地存储的文件名的前缀，测试包和正式包用不同的前缀，用于区分，确保测试包和正式包可以在同一台机器上运行时，缓存文件互不干扰
    private const string    c_sFileBaseName     = "Local_";
    private const string    c_sEncryptKey       = "KEY_HERE";
    /// <summary>
    /// Mode and padding must stay the same for saving and reading, or files already on disk can no
    /// longer be read back.
    /// </summary>
    private const CipherMode c_CipherMode       = CipherMode.ECB;
    private const PaddingMode c_PaddingMode     = PaddingMode.PKCS7;
    private const string    c_sDefultSection    = "section_1";
    private const string    c_sKeyBase          = "key_";

    private string m_sDataPath = string.Empty;
    private string m_sPropVersionFile = "LocalPropVersion.dat";
    private string m_sClientVersionFile = "LocalClientVersion.dat";
    private int m_nClientVersionCacheDataMaxLength = 5;

    void Awake()
    {
        
        // Only the first instance registers itself and loads; a later one returns before its data
        // path is set.
        if (instance != null)
        {
            return;
        }
        instance = this;
        m_sDataPath = Application.persistentDataPath;

        // DataStorage holds the cached prop tables from startup on, before any server data
        // arrives.
        ReadPropVersion();
    }

    /// <summary>
    /// 存储道具信息
    /// </summary>
    public void SavePropVersion() 
    {
        // Only JsonException is caught here; failures of any other kind, including writing the
        // file, reach the caller.
        try
        {
            PropCacheData propCacheData = new PropCacheData();
            propCacheData.PropInfo     = JsonMapper.ToJson(DataStorage.PropInfo);
            propCacheData.PropType     = ReadJson.ArrangeDtyToJson(DataStorage.PropTypeDty, "DataStorage.PropTypeDty");
            propCacheData.PropItem     = ReadJson.ArrangeDtyToJson(DataStorage.PropItemDty, "DataStorage.PropItemDty");

            //写到本地
            string sText = JsonMapper.ToJson(propCacheData);
            // Encrypted by default and overwrites the file, because bAppend is false.
            SaveToFile(EmFileType.PropVersion, sText);
        }
        catch (JsonException e)
        {
            Debug.LogError("LocalCacheCtrSavePropVersion,JsonException:" + e.ToString());
            return;
        }
    }

    /// <summary>
    /// 读取本地的道具列表并缓存
    /// </summary>
    private void ReadPropVersion()  
    {
        //先清空缓存内的版本数据
        ClearPropVersionDataList();

        //读取出缓存文件内容
        string sText = ReadFile(EmFileType.PropVersion);
        //读取
        ReadPropCacheData(sText);
    }

    /// <summary>
    /// 读取从缓存文件读取出来的道具信息
    /// </summary>
    /// <param name="sText"></param>
    private void ReadPropCacheData(string sText)
    {
        // An empty text, such as when no cache file exists, leaves DataStorage cleared as
        // ReadPropVersion left it.
        if (sText.Length == 0)
        {
            return;
        }

        PropCacheData propCacheData = new PropCacheData();
        try
        {
            //读取出文件内容
            ReadJson.ReadObj<PropCacheData>(sText, ref propCacheData);

            //解析为具体的对象
            GlobalDef.tagPropInfo PropInfo; 
            PropInfo = new GlobalDef.tagPropInfo();
            ReadJson.ReadObj<GlobalDef.tagPropInfo>(propCacheData.PropInfo, ref PropInfo);
            // PropInfo is set before the two tables; if a later step throws, the catch below
            // resets all three, so DataStorage is never left half loaded.
            DataStorage.PropInfo = PropInfo;
            DataStorage.PropTypeDty  = ReadJson.JsonToIntKeyArrangeDty<GlobalDef.tagPropType>(propCacheData.PropType, "propCacheData.PropType");
            DataStorage.PropItemDty  = ReadJson.JsonToIntKeyArrangeDty<GlobalDef.tagPropItem>(propCacheData.PropItem, "propCacheData.PropItem");
        }
        catch (System.Exception e)
        {
            Debug.Log("LocalCacheCtr读取道具信息出错:" + e.ToString());
            //清空道具信息
            ClearPropVersionDataList();
        }
    }

    private void ClearPropVersionDataList()
    {
        DataStorage.PropInfo = new GlobalDef.tagPropInfo();
        // Clears the dictionaries in place rather than replacing them, so other code that holds
        // these same dictionaries sees them emptied.
        DataStorage.PropTypeDty.Clear();
        DataStorage.PropItemDty.Clear();
    }

    /// <summary>
    /// 清空道具的缓存数据
    /// </summary>
    public void ClearPropCacheData()
    {
        // Only removes the file; prop data already in DataStorage stays as it is.
        DeleteFile(EmFileType.PropVersion);
    }

    /// <summary>
    /// 存储当前版本信息
    /// </summary>
    /// <param name="nVersion"></param>
    /// <param name="sNews"></param>
    public void SaveClientVersion(int nVersion, string sNews)
    {
        try
        {
            //如果为空，则新建
            if (m_ClientVersionData == null || m_ClientVersionData.DataList == null)
            {
                m_ClientVersionData = new ClientVersionData();
                m_ClientVersionData.LocalVersion = 0;
                m_ClientVersionData.DataList = new System.Collections.Generic.List<ClientVersionCacheDataItem>();
            }
            //修改版本号
            m_ClientVersionData.LocalVersion = nVersion;

            //修改数据
            bool bExist = false;
            for (int i = 0; i < m_ClientVersionData.DataList.Count; i++)
            {
                // The loop does not stop at a match, so all entries with this version get the new
                // news text.
                if (m_ClientVersionData.DataList[i].Version == nVersion)
                { 
                    bExist = true;
                    m_ClientVersionData.DataList[i].News = sNews;
                }
            }
            if (!bExist)
            {
                ClientVersionCacheDataItem item = new ClientVersionCacheDataItem();
                item.Version = nVersion;
                item.News = sNews;
                m_ClientVersionData.DataList.Add(item);
            }
            //排序从大到小
            m_ClientVersionData.DataList.Sort(delegate(ClientVersionCacheDataItem data1, ClientVersionCacheDataItem data2)
            { 
                // Comparing data2 to data1 sorts newest first; for example versions 3, 8, 5 become
                // 8, 5, 3.
                return data2.Version.CompareTo(data1.Version);
            });
            //只保留最新的这几条数据到缓存文件中，添加了几条数据，就移除几条数据，移除的数据是版本最小的数据
                
            if (m_ClientVersionData.DataList.Count > m_nClientVersionCacheDataMaxLength)
            {
                m_ClientVersionData.DataList.RemoveRange(m_nClientVersionCacheDataMaxLength, m_ClientVersionData.DataList.Count - m_nClientVersionCacheDataMaxLength);
            }
            

            //写到本地
            string sText = JsonMapper.ToJson(m_ClientVersionData);
            Debug.Log("LocalCacheCtrSaveClientVersion：" + sText);
            SaveToFile(EmFileType.ClientVersion, sText);
        }
        catch (JsonException e)
        {
            Debug.LogError("LocalCacheCtrSaveClientVersion,JsonException:" + e.ToString());
            return;
        }
        catch (System.Exception e)
        {
            Debug.LogError("LocalCacheCtrSaveClientVersion,Exception:" + e.ToString());
            return;
        }
    }

    private ClientVersionData m_ClientVersionData; //客户端本地版本缓存

    /// <summary>
    /// 读取本地存储的客户端版本信息
    /// </summary>
    /// <returns></returns>
    public ClientVersionData ReadClientVersion()  
    {
        // The cache is reused only when it has entries; an empty or missing list makes each call
        // read the file again.
        if (m_ClientVersionData != null && m_ClientVersionData.DataList != null && m_ClientVersionData.DataList.Count>0)
        {
            return m_ClientVersionData;
        }

        //读取出缓存文件内容
        string sText = ReadFile(EmFileType.ClientVersion);
        //读取
        m_ClientVersionData = ReadClientCacheData(sText);
        
        // A missing or unreadable file gives empty data with LocalVersion 0, so callers never get
        // null.
        if (m_ClientVersionData == null)
        {
            m_ClientVersionData = new ClientVersionData();
            m_ClientVersionData.LocalVersion = 0;
            m_ClientVersionData.DataList = new System.Collections.Generic.List<ClientVersionCacheDataItem>();
        }

        return m_ClientVersionData;
    }

    /// <summary>
    /// 读取从缓存文件读取出来的版本更新信息
    /// </summary>
    /// <param name="sText"></param>
    private ClientVersionData ReadClientCacheData(string sText)
    {
        if (sText.Length == 0)
        {
            return null;
        }

        try
        { 
            ClientVersionData clientVersionData = new ClientVersionData();
            //读取出文件内容
            ReadJson.ReadObj<ClientVersionData>(sText, ref clientVersionData);

            //解析为具体的对象
            Debug.Log("LocalCacheCtr客户端版本信息数量：" + clientVersionData.LocalVersion +","+ clientVersionData.DataList.Count); 
            return clientVersionData;
        }
        catch (System.Exception e)
        {
            // A file that cannot be parsed is deleted, so the next read starts from empty data
            // rather than failing again.
            Debug.Log("LocalCacheCtr客户端版本信息出错:" + e.ToString());
            //删除版本更新信息
            DeleteFile(EmFileType.ClientVersion);
        }

        return null;
    }

    public string ReadFile(EmFileType emFileType, bool bDecode = true)
    {
        // Reads from the data path set in Awake; the file name comes from the enum's integer
        // value.
        string sText = UtilFile.ReadFile(m_sDataPath, GetFileName(emFileType));
        if (bDecode)
        {
            // bDecode must match the bEncrypt used when the file was saved, or the text comes back
            // still encrypted or scrambled.
            sText = DESHelp.Decipher(sText, c_sEncryptKey, c_CipherMode, c_PaddingMode);
        }
        return sText;
    }

    public void SaveToFile(EmFileType emFileType, string sText, bool bEncrypt = true, bool bAppend = false)
    {
        if (bEncrypt)
        {
            sText = DESHelp.Encrypt(sText, c_sEncryptKey, c_CipherMode, c_PaddingMode);
        }
        UtilFile.CreateFile(m_sDataPath, GetFileName(emFileType), sText, bAppend);
    }

    public void DeleteFile(EmFileType emFileType) {
        UtilFile.DeleteFile(this.m_sDataPath, GetFileName(emFileType));
    }

    /// <summary>
    /// 获取文件的全路径，只读
    /// </summary>
    /// <param name="emFileType"></param>
    /// <returns></returns>
    private string GetFilePath(EmFileType emFileType)
    {
        // Used only for the settings INI file; the other files go through UtilFile with the path
        // and name passed apart.
        return this.m_sDataPath + "//" + GetFileName(emFileType);
    }

    /// <summary>
    /// 获取文件名称
    /// </summary>
    /// <param name="emFileType"></param>
    /// <returns></returns>
    private string GetFileName(EmFileType emFileType) {
        // For example PropVersion, value 2, gives the name Local_2, so changing enum order or
        // values points every file type at a different file.
        return c_sFileBaseName + (int)emFileType;
    }

    /// <summary>
    /// One parser shared by all instances; the lock lets only one Open, read or write, Close cycle
    /// run at a time.
    /// </summary>
    private static INIParser s_IniParser = new INIParser();
    private static object s_Inilock = new object();
    public enum EmPrefsKey
    {
        /// <summary>
        /// 账号列表，用分号分割
        /// </summary>
        Accounts,
        /// <summary>
        /// 账号
        /// </summary>
        UserAccount,
        /// <summary>
        /// 密码
        /// </summary>
        UserPwd,

        /// <summary>
        /// 静音
        /// </summary>
        IsMusicMute,
        /// <summary>
        /// 静音
        /// </summary>
        IsEffectMute,
        /// <summary>
        /// UI宽度覆盖值
        /// </summary>
        Width,
        /// <summary>
        /// UI高度覆盖值
        /// </summary>
        Height,  
        /// <summary>
        /// 已更新的文件名+md5码
        /// </summary>
        FileNames,

        /// <summary>
        /// Explicit values fix the stored key numbers, since each key is written as key_ plus this
        /// integer; IP is saved as key_8 and the members after it follow on from 9.
        /// </summary>
        IP = 8,

        /// <summary>
        /// 输入过的IP
        /// </summary>
        IPInput,
        /// <summary>
        /// 快速登录账号
        /// </summary>
        QuickLoginAccount,
        /// <summary>
        /// 快速登录密码
        /// </summary>
        QuickLoginPwd,
        /// <summary>
        /// 快速登录是否已发送验证码
        /// </summary>
        QuickLoginSMSSendSuc,

        /// <summary>
        /// 最后一次登陆时间,用于统计新增用户的
        /// </summary>
        LastLoginTime,

        /// <summary>
        /// 当前一次登陆时间,用于统计用户留存时长
        /// </summary>
        ThisLoginTime,

        /// <summary>
        /// 上次打开游戏的时间,用于玩家打开游戏时间，两次打开游戏间隔超过2个小时，才弹提示框提示用户
        /// </summary>
        LastOpenTime,

        /// <summary>
        /// 本次打开游戏的时间,用于玩家打开游戏时间，两次打开游戏间隔超过2个小时，才弹提示框提示用户
        /// </summary>
        ThisOpenTime,

        /// <summary>
        /// 今日是否记录普通新闻不需要弹出公告
        /// </summary>
        LoginNoticeNoTip = 19,

        /// <summary>
        /// 是否需要弹出公告
        /// </summary>
        NoticeNeedTip,

        /// <summary>
        /// 已经阅读版本信息
        /// </summary>
        AppVersion,

        /// <summary>
        /// 记录特惠最后一次弹出时间
        /// </summary>
        TeHuiLastShowedTime,

        /// <summary>
        /// 记录
        /// </summary>
        YuLeiRateTip,

        /// <summary>
        /// 记录'每日礼包'最后一次弹出时间
        /// </summary>
        MeiRiLiBaoLastShowedTime,

        /// <summary>
        /// 记录是否自动弹出道具提示面板
        /// </summary>
        PropAutoTip,

        /// <summary>
        /// 记录是每天第一次登陆的自动弹出
        /// </summary>
        TipActivityLastShowedTime,

        /// <summary>
        /// 记录是否有小游戏显示
        /// </summary>
        SmallGameBtnTip,

        /// <summary>
        /// 记录微信分享红点提示
        /// </summary>
        RuiGouBtnDot,

        /// <summary>
        /// 记录元宵热气球红点提示
        /// </summary>
        YuanXiaoBtnDot,

        /// <summary>
        /// 记录七日礼包上次弹出时间
        /// </summary>
        QiRiLiBaoLastShowedTime,

        /// <summary>
        /// 记录特惠礼包上次弹出时间
        /// </summary>
        TeHuiLiBaoLastShowedTime,

        /// <summary>
        /// 记录月卡贵族礼包上次弹出时间
        /// </summary>
        YueKaGuiZuLiBaoLastShowedTime,

    }

    public bool IsKeyExistPrefs(EmPrefsKey key)
    {
        lock (s_Inilock)
        {
            // Opens the file fresh on each call, so every call sees what earlier writes left on
            // disk.
            s_IniParser.Open(GetFilePath(EmFileType.Prefs));
            bool bExist = s_IniParser.IsKeyExists(c_sDefultSection, c_sKeyBase + (int)key);
            s_IniParser.Close();

            return bExist;
        }
    }

    public void SaveToPrefs(EmPrefsKey key, string sValue)
    {
        // Encrypted before taking the lock, so the lock covers only the file access.
        sValue = DESHelp.Encrypt(sValue, c_sEncryptKey, c_CipherMode, c_PaddingMode);

        lock (s_Inilock)
        {
            s_IniParser.Open(GetFilePath(EmFileType.Prefs));
            s_IniParser.WriteValue(c_sDefultSection, c_sKeyBase + (int)key, sValue);
            s_IniParser.Close();
        }
    }

    /// <summary>
    /// 读取配置值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="sDefult"></param>
    /// <returns></returns>
    public string ReadPrefs(EmPrefsKey key, string sDefult = "")
    {
        lock (s_Inilock)
        {
            s_IniParser.Open(GetFilePath(EmFileType.Prefs));
            // The default is returned in place of a missing value and then goes through Decipher
            // along with any stored value.
            string sValue = s_IniParser.ReadValue(c_sDefultSection, c_sKeyBase + (int)key, sDefult);
            s_IniParser.Close();

            sValue = DESHelp.Decipher(sValue, c_sEncryptKey, c_CipherMode, c_PaddingMode);

            return sValue;
        }

    }

    public int ReadIntFromPrefs(EmPrefsKey key, int nDefult = 0)
    {
        // ReadPrefs is called with an empty default, so nDefult is returned when the key is
        // missing or its text does not parse as an int.
        string sValue = ReadPrefs(key);

        int nValue;
        if (!int.TryParse(sValue, out nValue))
        {
            nValue = nDefult;
        }

        return nValue;
    }

    public bool ReadBoolFromPrefs(EmPrefsKey key, bool bDefult = false)
    {
        string sValue = ReadPrefs(key);

        bool bValue;
        // bool.TryParse accepts only True or False, ignoring case, so other stored text gives
        // bDefult.
        if (!bool.TryParse(sValue, out bValue))
        {
            bValue = bDefult;
        }

        return bValue;
    }

    public float ReadFloatFromPrefs(EmPrefsKey key, float fDefult = 0)
    {
        string sValue = ReadPrefs(key);

        float fValue;
        // Parsed with the current culture, so the decimal separator written when the value was
        // saved must match.
        if (!float.TryParse(sValue, out fValue))
        {
            fValue = fDefult;
        }

        return fValue;
    }
}
