-- Stand-in for LorviVex, the carrier's order system, a server that can't be had here: its
-- tables live in the schema lorvivex of the local database, reached through the LorviVex
-- connection string. orders holds the carriers' orders waiting to be loaded (sample orders dated
-- over the last days, relative to the day the database is loaded); loadinfo receives what POD
-- sends back for each loaded order (PostOrderInfo: driver, vehicle, load time).
create schema lorvivex authorization pod;

create table lorvivex.orders (
    shipmentid varchar(50) primary key,
    sourceorder varchar(50) not null,
    carrier varchar(100) not null,
    warehouse varchar(20) not null,
    project varchar(20) not null,
    shiptoname varchar(200) not null default '',
    shiptoaddress1 varchar(300) not null default '',
    shiptoattentionto varchar(100) not null default '',
    shiptophonenum varchar(50) not null default '',
    loadingtime timestamp,
    delhour varchar(20) not null default '',
    arrivetime timestamp,
    createtime timestamp not null default now()
);

create table lorvivex.loadinfo (
    id serial primary key,
    shipmentid varchar(50) not null,
    sourceorder varchar(50) not null,
    driverno varchar(50) not null,
    drivername varchar(100) not null,
    licensenum varchar(20) not null,
    loadtime timestamp,
    receivetime timestamp not null default now()
);

insert into lorvivex.orders (shipmentid, sourceorder, carrier, warehouse, project, shiptoname, shiptoaddress1, shiptoattentionto,
    shiptophonenum, loadingtime, delhour, arrivetime, createtime)
select 'LV' || (270000 + i), 'SO' || (370000 + i), (array['顺丰速运', '德邦物流', '中通快运'])[1 + i % 3],
    'WH0' || (1 + (i / 3) % 3), 'PJ0' || (1 + i % 2), '门店' || i,
    (array['上海市虹口区四川北路', '北京市海淀区中关村大街', '广州市越秀区北京路'])[1 + (i / 3) % 3] || i || '号',
    '收货人' || i, '137' || lpad(i::text, 8, '0'),
    current_date - i % 3 + time '13:00', '1D', current_date - i % 3 + time '13:00' + interval '1 day',
    current_date - i % 3 + time '08:00' + i * interval '1 minute'
from generate_series(1, 18) i;

insert into lorvivex.orders (shipmentid, sourceorder, carrier, warehouse, project, shiptoname, shiptoaddress1, shiptoattentionto,
    shiptophonenum, loadingtime, delhour, arrivetime, createtime) values
    ('LV271001', 'SO371001', '安能物流', 'WH01', 'PJ01', '杨浦超市', '上海市杨浦区五角场1号', '冯先生', '13700001001', current_date + time '16:00', '1D', current_date + time '16:00' + interval '1 day', current_date + time '09:00'),
    ('LV271002', 'SO371002', '安能物流', 'WH01', 'PJ01', '宝山商场', '上海市宝山区牡丹江路2号', '陈女士', '13700001002', current_date + time '16:00', '12H', current_date + time '16:00' + interval '12 hours', current_date + time '09:05'),
    ('LV271003', 'SO371003', '百世快运', 'WH02', 'PJ02', '海淀书城', '北京市海淀区学院路3号', '褚先生', '13700001003', current_date + time '16:00', '1D', current_date + time '16:00' + interval '1 day', current_date + time '09:10');

