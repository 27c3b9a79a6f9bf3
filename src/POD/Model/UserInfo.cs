/*
 * Holds one users row as ToUserInfo maps it. Codes such as Status, UserType and Role stay as text.
 * ExpireDate is the value that ChangePassword pushes forward by PasswordValidDays.
 */
using System;

namespace POD.Model
{
    /// <summary>
    /// 用户信息；Status "1" 启用 "0" 禁用，UserType "0" 内部用户 "1" POD用户
    /// </summary>
    public class UserInfo
    {
        public int ID { get; set; }
        public string UserID { get; set; }
        public string Pwd { get; set; }
        public string UserName { get; set; }
        public string Status { get; set; }
        public string UserType { get; set; }
        public string Role { get; set; }
        public string Remark { get; set; }
        public string CreateUser { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ExpireDate { get; set; }
    }
}
