-- POD 数据库结构（PostgreSQL）

-- 用户：userstatus '1' 启用 '0' 禁用；usertype '0' 内部用户 '1' POD用户（司机）；userrole Admin/OP/CUS
create table users (
    id serial primary key,
    userid varchar(50) not null unique,
    pwd varchar(50) not null,
    username varchar(100) not null default '',
    userstatus varchar(1) not null default '1',
    usertype varchar(1) not null default '0',
    userrole varchar(10) not null default 'OP',
    remark varchar(200) not null default '',
    createuser varchar(50) not null default '',
    createtime timestamp not null default now(),
    expiredate timestamp not null
);

-- 仓库、项目：来自仓库系统的主数据
create table warehouses (
    id serial primary key,
    warehouse varchar(20) not null unique,
    warehousename varchar(100) not null
);

create table projects (
    id serial primary key,
    project varchar(20) not null unique,
    projectname varchar(100) not null
);

-- 用户的仓库、项目权限
create table user_warehouses (
    userid int not null references users(id) on delete cascade,
    warehouseid int not null references warehouses(id),
    primary key (userid, warehouseid)
);

create table user_projects (
    userid int not null references users(id) on delete cascade,
    projectid int not null references projects(id),
    primary key (userid, projectid)
);

-- 车辆
create table vehicles (
    id serial primary key,
    licensenum varchar(20) not null,
    warehouseid int not null references warehouses(id)
);

-- POD订单：shipment_status 0 未签收 1 已签收 2 已拒收 3 部分签收 4 已签到；
-- updatetodm 0 未更新 1 手动更新 2 自动更新
create table orders (
    shipmentid varchar(50) primary key,
    sourceorder varchar(50) not null default '',
    warehouse varchar(20) not null default '',
    project varchar(20) not null default '',
    shiptoname varchar(200) not null default '',
    shiptoaddress varchar(300) not null default '',
    attentionto varchar(100) not null default '',
    attentionto_phone varchar(50) not null default '',
    driver_no varchar(50) not null default '',
    driver_name varchar(100) not null default '',
    loading_no varchar(50) not null default '',
    licensenum varchar(20) not null default '',
    islorvivexorder varchar(1) not null default '0',
    shipment_status int not null default 0,
    loading_time timestamp,
    delhour varchar(20) not null default '',
    arrive_time timestamp,
    create_time timestamp not null default now(),
    modify_time timestamp not null default now(),
    pod_file varchar(300) not null default '',
    updatetodm int not null default 0,
    updatedmtime timestamp
);

-- 司机手机上传的签收记录（每单一条）
create table signrecords (
    shipmentid varchar(50) primary key references orders(shipmentid) on delete cascade,
    record_by varchar(100) not null default '',
    record_time timestamp,
    edittime timestamp,
    latitude double precision not null default 0,
    longitude double precision not null default 0,
    sign_by varchar(100) not null default '',
    sign_time timestamp,
    sign_file varchar(300) not null default '',
    signfile_time timestamp,
    signlatitude double precision not null default 0,
    signlongitude double precision not null default 0
);

-- 通话记录，savefilename 为 Resources/Voices 下的文件
create table callrecords (
    id serial primary key,
    shipmentid varchar(50) not null,
    callnumber varchar(50) not null default '',
    calltime timestamp not null default now(),
    savefilename varchar(200) not null default ''
);

-- 行车记录（VTDR）
create table vtdr (
    id serial primary key,
    userid varchar(50) not null,
    licensenumber varchar(20) not null,
    mileagestart numeric(12,1) not null default 0,
    mileageend numeric(12,1) not null default 0,
    gasdate timestamp,
    gascost numeric(12,2) not null default 0,
    gaslevel varchar(20) not null default '',
    roadcost numeric(12,2) not null default 0,
    stopcost numeric(12,2) not null default 0,
    maintaincost numeric(12,2) not null default 0,
    repaircost numeric(12,2) not null default 0,
    othercost numeric(12,2) not null default 0,
    recordtime timestamp not null default now(),
    warehouse varchar(20) not null default ''
);

-- 装载单：status 0 未签收 1 已签收 2 已拒收
create table shiploads (
    id serial primary key,
    loadno varchar(50) not null,
    driverno varchar(50) not null,
    drivername varchar(100) not null default '',
    licensenum varchar(20) not null default '',
    warehouse varchar(20) not null default '',
    loadtime timestamp not null default now(),
    status int not null default 0
);

-- 送货地址
create table shiptos (
    customer varchar(50) not null,
    company varchar(50) not null,
    name varchar(200) not null default '',
    address varchar(300) not null default '',
    attentionto varchar(100) not null default '',
    attentionto_id varchar(50) not null default '',
    attentionto_phone varchar(50) not null default '',
    longitude double precision not null default 0,
    latitude double precision not null default 0,
    primary key (customer, company)
);

-- 送货地址导入的暂存行（每个用户、每个文件）
create table shipto_imports (
    id serial primary key,
    userid int not null,
    filename varchar(200) not null,
    customer varchar(50) not null default '',
    company varchar(50) not null default '',
    name varchar(200) not null default '',
    address varchar(300) not null default '',
    attentionto varchar(100) not null default '',
    attentionto_id varchar(50) not null default '',
    attentionto_phone varchar(50) not null default '',
    longitude varchar(50) not null default '',
    latitude varchar(50) not null default '',
    isvalid int not null default 0
);

-- LorviVex订单查询结果快照（按查询guid保存）
create table lorvivex_snapshot (
    uuid varchar(40) not null,
    shipmentid varchar(50) not null,
    sourceorder varchar(50) not null default '',
    carrier varchar(100) not null default '',
    shiptoname varchar(200) not null default '',
    shiptoaddress1 varchar(300) not null default '',
    shiptoattentionto varchar(100) not null default '',
    shiptophonenum varchar(50) not null default '',
    loadingtime timestamp,
    delhour varchar(20) not null default '',
    arrivetime timestamp,
    project varchar(20) not null default '',
    warehouse varchar(20) not null default '',
    createtime timestamp,
    primary key (uuid, shipmentid)
);

-- 初始管理员账号，密码已过期：首次登录须先修改密码
insert into users (userid, pwd, username, userstatus, usertype, userrole, createuser, expiredate)
values ('admin', 'admin', '系统管理员', '1', '0', 'Admin', 'system', '2000-01-01');
