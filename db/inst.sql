-- db/inst.sql -- database `inst` (PostgreSQL 15, behind the TDS stand-in).
--
-- Load once into a fresh database:  psql -v ON_ERROR_STOP=1 -d inst -f db/inst.sql
--
-- Holds only the delivery staff, read by admin/subscription (the getdboy page method
-- and the delivery person's text box).  Nothing in the site writes it; staff rows are
-- added directly, e.g.
--   insert into dboy(dboyfname, dboylname, dboymob) values ('Ravi', 'Kumar', '9000000001');

create table dboy (
    sl        serial primary key,
    dboyfname varchar,
    dboylname varchar,
    dboymob   varchar
);
