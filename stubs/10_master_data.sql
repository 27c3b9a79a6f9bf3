-- Sample data standing in for the master data that comes from the warehouse system (DM):
-- warehouses and projects, and the accounts that use them (staff and POD drivers).
insert into warehouses (warehouse, warehousename) values
    ('WH01', '上海仓'), ('WH02', '北京仓'), ('WH03', '广州仓');

insert into projects (project, projectname) values
    ('PJ01', '家电配送'), ('PJ02', '快消配送'), ('PJ03', '医药配送');

insert into users (userid, pwd, username, userstatus, usertype, userrole, createuser, expiredate) values
    ('manager', 'manager', '仓库经理', '1', '0', 'Admin', 'system', '2099-12-31'),
    ('op', 'op', '操作员', '1', '0', 'OP', 'system', '2099-12-31'),
    ('cus', 'cus', '客户', '1', '0', 'CUS', 'system', '2099-12-31'),
    ('disabled', 'disabled', '已停用账号', '0', '0', 'OP', 'system', '2099-12-31'),
    ('driver01', 'driver01', '张师傅', '1', '1', 'OP', 'system', '2099-12-31'),
    ('driver02', 'driver02', '李师傅', '1', '1', 'OP', 'system', '2099-12-31'),
    ('driver03', 'driver03', '王师傅', '1', '1', 'OP', 'system', '2099-12-31');

-- manager: 上海仓、北京仓，家电、快消；op: 上海仓；司机按所在仓库
insert into user_warehouses (userid, warehouseid)
select u.id, w.id from users u join warehouses w on
    (u.userid in ('manager') and w.warehouse in ('WH01', 'WH02'))
    or (u.userid in ('op', 'driver01', 'driver02') and w.warehouse = 'WH01')
    or (u.userid = 'driver03' and w.warehouse = 'WH02');

insert into user_projects (userid, projectid)
select u.id, p.id from users u join projects p on
    (u.userid = 'manager' and p.project in ('PJ01', 'PJ02'))
    or (u.userid = 'op' and p.project = 'PJ01');
