-- Stand-in for the warehouse system (DM), a server that can't be had here: its order table
-- lives in the schema dm of the local database, reached through the DM connection string.
-- podstatus, signby, signtime and podupdatetime receive the sign result that POD sends back.
create schema dm authorization pod;

create table dm.orders (
    shipmentid varchar(50) primary key,
    warehouse varchar(20) not null,
    project varchar(20) not null,
    shiptoname varchar(200) not null default '',
    shiptoaddress1 varchar(300) not null default '',
    shiptoattentionto varchar(100) not null default '',
    shiptophonenum varchar(50) not null default '',
    loadingtime timestamp,
    delhour varchar(20) not null default '',
    arrivetime timestamp,
    createtime timestamp not null default now(),
    podstatus int,
    signby varchar(100),
    signtime timestamp,
    podupdatetime timestamp
);
