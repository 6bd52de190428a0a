// Stand-in for the host program's online account service, a sign-in service that is not rebuilt:
// accounts are kept in memory for the life of the process, and nothing goes over the network.
using System;
using System.Collections.Generic;

namespace AddonManagerLib
{
    /// <summary>
    /// The service's error codes that the sign-in window tells apart.
    /// </summary>
    public enum ErrorCode
    {
        RD_ERR_HTTP_PassPhrase = 20,
        RD_ERR_HTTP_UserPass = 21,
        RD_ERR_HTTP_FreeTrial = 22,
    }

    public class MVExportWebTab
    {
        private const int LAST_ERROR_INVALID_MAIL_ADDR = 23;
        private const int LAST_ERROR_MAIL_ADDR_REGISTERED = 24;
        /// <summary>
        /// The member type of an account that CreateAccount makes.
        /// </summary>
        private const uint MEMBER_TYPE_FREE = 1;

        private class Account
        {
            public string Password;
            public string Name;
            public uint MemberType;
        }

        private static readonly Dictionary<string, Account> s_Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private int m_nLastError;

        public void CreateAccount(string sEmail, string sPassword, string sName, out bool bSuccess)
        {
            bSuccess = false;
            if (s_Accounts.ContainsKey(sEmail))
            {
                m_nLastError = LAST_ERROR_MAIL_ADDR_REGISTERED;
            }
            else if (sEmail.IndexOf('@') < 0)
            {
                m_nLastError = LAST_ERROR_INVALID_MAIL_ADDR;
            }
            else
            {
                s_Accounts[sEmail] = new Account { Password = sPassword, Name = sName, MemberType = MEMBER_TYPE_FREE };
                bSuccess = true;
            }
        }

        public void LoginAccount(string sEmail, string sPassword, out uint uMemberType, out bool bSuccess)
        {
            Account account;
            bSuccess = s_Accounts.TryGetValue(sEmail, out account) && account.Password == sPassword;
            uMemberType = bSuccess ? account.MemberType : 0;
            if (!bSuccess)
            {
                m_nLastError = (int)ErrorCode.RD_ERR_HTTP_UserPass;
            }
        }

        public void GetLastError(out int nError)
        {
            nError = m_nLastError;
        }
    }
}
