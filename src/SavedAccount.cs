/**   
 * @file     SavedAccount.cs
 * @brief    账号
 * @date     2015/03/4
 */


/// <summary>
/// 账号
/// </summary>
public class SavedAccount
{
    #region 属性
    /// <summary>
    /// 账号，网站账号
    /// </summary>
    public string sAccount = string.Empty;

    /// <summary>
    ///  密码
    /// </summary>
    public string sPwd = string.Empty;

    /// <summary>
    /// 账号外显值，比较唯一
    /// </summary>
    public int iValueID = 0;
    #endregion

    #region 构造函数
    /// <summary>
    /// 默认构造函数
    /// </summary>
    public SavedAccount()
    { }

    /// <summary>
    /// 自定义构造函数2
    /// </summary>
    /// <param name="sAccount">账号 网站账号</param>
    /// <param name="sPwd">密码</param>
    public SavedAccount(string sAccount, string sPwd)
    {
        this.sAccount = sAccount;
        this.sPwd = sPwd;
    }
    #endregion

    #region 静态方法
    /// <summary>
    /// 账户重复
    /// </summary>
    /// <param name="account1"></param>
    /// <param name="account2"></param>
    /// <returns>账户重复</returns>
    public static bool IsTheSame(SavedAccount account1, SavedAccount account2)
    {
        // Accounts are compared by account name only, with case sensitivity and without the
        // password, and a null sAccount in account1 throws.
        return account1.sAccount.Equals(account2.sAccount);
    }
    #endregion

    #region 公共方法
    public override string ToString()
    {
        string strSelf = "SavedAccount{";
        strSelf += "sAccount:" + sAccount;
        // An empty or null password is printed as it is; any other password is masked.
        strSelf += ",sPwd:" + (string.IsNullOrEmpty(sPwd) ? sPwd : "******");
        strSelf += "}";

        return strSelf;
    }
    #endregion
}
