/*
 * Keeps the id, account, role, type and display name together, without the password or dates from
 * UserInfo. [Serializable] lets it be kept in session state stored out of process, which
 * serializes its values.
 */
using System;

namespace POD.Model
{
    /// <summary>
    /// 登录用户的会话信息
    /// </summary>
    [Serializable]
    public class UserSession
    {
        public UserSession(int id, string userId, string role, string userType, string userName)
        {
            ID = id;
            UserID = userId;
            UserRole = role;
            UserType = userType;
            UserName = userName;
        }

        public int ID { get; set; }
        public string UserID { get; set; }
        public string UserRole { get; set; }
        public string UserType { get; set; }
        public string UserName { get; set; }
    }
}
