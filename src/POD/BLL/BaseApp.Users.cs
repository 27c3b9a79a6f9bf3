using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 用户与权限
    /// </summary>
    public partial class BaseApp
    {
        public DataTable GetUserInfos(string userNo, string userType, string warehouse, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            throw new NotImplementedException();
        }

        public void AddUser(UserInfo user, string actingRole)
        {
            throw new NotImplementedException();
        }

        public void EditUser(UserInfo user, string actingRole)
        {
            throw new NotImplementedException();
        }

        public void RemoveUser(int id)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWarehouses()
        {
            return DbHelper.Query(DbHelper.POD, "select id, warehouse, warehousename from warehouses order by warehouse");
        }
        public DataTable GetProjects()
        {
            return DbHelper.Query(DbHelper.POD, "select id, project, projectname from projects order by project");
        }
        public DataTable GetUserWarehouses(int userId)
        {
            return DbHelper.Query(DbHelper.POD, "select w.id as warehouseid, w.warehouse, w.warehousename from user_warehouses uw"
                + " join warehouses w on w.id = uw.warehouseid where uw.userid = @userid order by w.warehouse", "userid", userId);
        }
        public DataTable GetUserProjects(int userId)
        {
            return DbHelper.Query(DbHelper.POD, "select p.id as projectid, p.project, p.projectname from user_projects up"
                + " join projects p on p.id = up.projectid where up.userid = @userid order by p.project", "userid", userId);
        }
        public void SaveUserWarehouseRights(int userId, List<int> warehouseIds)
        {
            throw new NotImplementedException();
        }

        public void SaveUserProjectRights(int userId, List<int> projectIds)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserBelongWarehouses()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 管理员所属仓库（给出仓库时只取该仓库）中的POD用户
        /// </summary>
        public DataTable GetPodUserByAdminID(string warehouse, int adminId)
        {
            return DbHelper.Query(DbHelper.POD, "select distinct u.userid, u.userid || '(' || u.username || ')' as \"user\" from users u"
                + " join user_warehouses uw on uw.userid = u.id join warehouses w on w.id = uw.warehouseid"
                + " where u.usertype = '1' and u.userstatus = '1' and (@warehouse = '' or w.warehouse = @warehouse)"
                + " and uw.warehouseid in (select warehouseid from user_warehouses where userid = @adminid) order by u.userid",
                "warehouse", warehouse ?? "", "adminid", adminId);
        }
    }
}
