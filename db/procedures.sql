-- db/procedures.sql -- the site's 21 stored procedures, for PostgreSQL 15 (plpgsql).
--
-- Load after schema.sql:
--   psql -v ON_ERROR_STOP=1 -d cs -f db/schema.sql -f db/procedures.sql
--
-- The TDS stand-in calls them as CALL name(arg => value, ...) with the names the code
-- sends (trimmed, lowercase, without @) and every value untyped, so PostgreSQL coerces
-- it to the declared type.  Hence:
-- * every argument any caller sends is declared, each DEFAULT NULL;
-- * the mode (exetype / exe) is compared case-insensitively ('insert', 'INSERT', 'Update', ...);
-- * parameters are referenced as procname.param inside the bodies, because many share
--   their name with a column.
-- Ids are assigned here on insert (callers pass "0" or NULL): the next number after both
-- the largest numeric id of the table and its last `sl` (cs_nextid), so the id of a
-- deleted row is not given again.  userid and spid share one number space, since both
-- key rows of useraddress.

create or replace function cs_nextid(p_table regclass, p_col text)
returns varchar
language plpgsql
as $$
declare
    v_max  bigint;
    v_last bigint;
begin
    -- the largest numeric id in the table ...
    execute format('select coalesce(max(%1$I::bigint), 0) from %2$s where %1$I ~ ''^[0-9]+$''',
                   p_col, p_table)
       into v_max;
    -- ... and the last sl handed out (the sequence never goes back)
    execute format('select case when is_called then last_value else 0 end from %s',
                   pg_get_serial_sequence(p_table::text, 'sl'))
       into v_last;
    return (greatest(v_max, v_last) + 1)::varchar;
end;
$$;

-- Next id for a user or a service provider (userid and spid both key useraddress).
create or replace function cs_nextpersonid()
returns varchar
language sql
as $$
    select greatest(cs_nextid('userdtls', 'userid')::bigint,
                    cs_nextid('serviceprovider', 'spid')::bigint,
                    cs_nextid('useraddress', 'userid')::bigint)::varchar
$$;

------------------------------------------------------------------------------------------
-- admin/addpincode
create or replace procedure prcaddpincode(
    pinid     varchar default null,
    pincode   varchar default null,
    pinstatus varchar default null,
    remark    varchar default null,
    exetype   varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcaddpincode.exetype))
    when 'insert' then
        v_newid := cs_nextid('addpincode', 'pinid');
        insert into addpincode(pinid, pincode, pinstatus, remark)
        values (v_newid, prcaddpincode.pincode,
                prcaddpincode.pinstatus, prcaddpincode.remark);
    when 'update' then
        update addpincode a
           set pincode = prcaddpincode.pincode,
               pinstatus = prcaddpincode.pinstatus,
               remark = prcaddpincode.remark
         where a.pinid = trim(prcaddpincode.pinid);
    when 'delete' then
        delete from addpincode a where a.pinid = trim(prcaddpincode.pinid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/businesscato
create or replace procedure prcbusinesscato(
    catoid     varchar default null,
    catoname   varchar default null,
    catostatus varchar default null,
    exetype    varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcbusinesscato.exetype))
    when 'insert' then
        v_newid := cs_nextid('businesscato', 'catoid');
        insert into businesscato(catoid, catoname, catostatus)
        values (v_newid, prcbusinesscato.catoname,
                prcbusinesscato.catostatus);
    when 'update' then
        update businesscato b
           set catoname = prcbusinesscato.catoname,
               catostatus = prcbusinesscato.catostatus
         where b.catoid = trim(prcbusinesscato.catoid);
    when 'delete' then
        delete from businesscato b where b.catoid = trim(prcbusinesscato.catoid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/services
create or replace procedure prcservices(
    serviceid     varchar default null,
    servicename   varchar default null,
    servicestatus varchar default null,
    remark        varchar default null,
    exetype       varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcservices.exetype))
    when 'insert' then
        v_newid := cs_nextid('services', 'serviceid');
        insert into services(serviceid, servicename, servicestatus, remark)
        values (v_newid, prcservices.servicename,
                prcservices.servicestatus, prcservices.remark);
    when 'update' then
        update services s
           set servicename = prcservices.servicename,
               servicestatus = prcservices.servicestatus,
               remark = prcservices.remark
         where s.serviceid = trim(prcservices.serviceid);
    when 'delete' then
        delete from services s where s.serviceid = trim(prcservices.serviceid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/package
create or replace procedure prcpackages(
    packageid     varchar default null,
    packagename   varchar default null,
    amount        numeric default null,
    packagestatus varchar default null,
    packagedesc   text    default null,
    exetype       varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcpackages.exetype))
    when 'insert' then
        v_newid := cs_nextid('packages', 'packageid');
        insert into packages(packageid, packagename, amount, packagestatus, packagedesc)
        values (v_newid, prcpackages.packagename,
                prcpackages.amount, prcpackages.packagestatus, prcpackages.packagedesc);
    when 'update' then
        update packages p
           set packagename = prcpackages.packagename,
               amount = prcpackages.amount,
               packagestatus = prcpackages.packagestatus,
               packagedesc = prcpackages.packagedesc
         where p.packageid = trim(prcpackages.packageid);
    when 'delete' then
        delete from packages p where p.packageid = trim(prcpackages.packageid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/package (services of a package)
create or replace procedure prcpackagetoservice(
    ptosid      varchar default null,
    packageid   varchar default null,
    packagename varchar default null,
    serviceid   varchar default null,
    servicename varchar default null,
    remark      varchar default null,
    exetype     varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcpackagetoservice.exetype))
    when 'insert' then
        v_newid := cs_nextid('packagetoservice', 'ptosid');
        insert into packagetoservice(ptosid, packageid, packagename, serviceid, servicename, remark)
        values (v_newid, prcpackagetoservice.packageid,
                prcpackagetoservice.packagename, prcpackagetoservice.serviceid,
                prcpackagetoservice.servicename, prcpackagetoservice.remark);
    when 'update' then
        update packagetoservice t
           set packageid = prcpackagetoservice.packageid,
               packagename = prcpackagetoservice.packagename,
               serviceid = prcpackagetoservice.serviceid,
               servicename = prcpackagetoservice.servicename,
               remark = prcpackagetoservice.remark
         where t.ptosid = trim(prcpackagetoservice.ptosid);
    when 'delete' then
        delete from packagetoservice t where t.ptosid = trim(prcpackagetoservice.ptosid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/pintopackage
create or replace procedure prcpintopackage(
    ptopid      varchar default null,
    packageid   varchar default null,
    packagename varchar default null,
    pincode     varchar default null,
    remark      varchar default null,
    exetype     varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcpintopackage.exetype))
    when 'insert' then
        v_newid := cs_nextid('pintopackage', 'ptopid');
        insert into pintopackage(ptopid, packageid, packagename, pincode, remark)
        values (v_newid, prcpintopackage.packageid,
                prcpintopackage.packagename, prcpintopackage.pincode, prcpintopackage.remark);
    when 'update' then
        update pintopackage t
           set packageid = prcpintopackage.packageid,
               packagename = prcpintopackage.packagename,
               pincode = prcpintopackage.pincode,
               remark = prcpintopackage.remark
         where t.ptopid = trim(prcpintopackage.ptopid);
    when 'delete' then
        delete from pintopackage t where t.ptopid = trim(prcpintopackage.ptopid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/pintosp: the page sends spid and spname; spmob is looked up (SP task lists match it).
create or replace procedure prcpintosp(
    ptospid varchar default null,
    spid    varchar default null,
    spname  varchar default null,
    pincode varchar default null,
    remark  varchar default null,
    exetype varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
    v_spmob varchar;
begin
    select s.spmob into v_spmob
      from serviceprovider s
     where s.spid = trim(prcpintosp.spid)
     order by s.sl desc
     limit 1;

    case lower(trim(prcpintosp.exetype))
    when 'insert' then
        v_newid := cs_nextid('pintosp', 'ptospid');
        insert into pintosp(ptospid, spid, spname, spmob, pincode, remark)
        values (v_newid, trim(prcpintosp.spid), prcpintosp.spname,
                v_spmob, prcpintosp.pincode, prcpintosp.remark);
    when 'update' then
        update pintosp t
           set spid = trim(prcpintosp.spid),
               spname = prcpintosp.spname,
               spmob = v_spmob,
               pincode = prcpintosp.pincode,
               remark = prcpintosp.remark
         where t.ptospid = trim(prcpintosp.ptospid);
    when 'delete' then
        delete from pintosp t where t.ptospid = trim(prcpintosp.ptospid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/servicetosp: spid is the SP's mobile (the drop-down's value is spmob).
create or replace procedure prcservicetosp(
    stospid     varchar default null,
    serviceid   varchar default null,
    servicename varchar default null,
    spid        varchar default null,
    spname      varchar default null,
    sstatus     varchar default null,
    remark      varchar default null,
    exetype     varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcservicetosp.exetype))
    when 'insert' then
        v_newid := cs_nextid('servicetosp', 'stospid');
        insert into servicetosp(stospid, serviceid, servicename, spid, spname, sstatus, remark)
        values (v_newid, prcservicetosp.serviceid,
                prcservicetosp.servicename, trim(prcservicetosp.spid), prcservicetosp.spname,
                prcservicetosp.sstatus, prcservicetosp.remark);
    when 'update' then
        update servicetosp t
           set serviceid = prcservicetosp.serviceid,
               servicename = prcservicetosp.servicename,
               spid = trim(prcservicetosp.spid),
               spname = prcservicetosp.spname,
               sstatus = prcservicetosp.sstatus,
               remark = prcservicetosp.remark
         where t.stospid = trim(prcservicetosp.stospid);
    when 'delete' then
        delete from servicetosp t where t.stospid = trim(prcservicetosp.stospid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/serviceprovider. The SP's address is also kept in useraddress (userid = spid,
-- mob = spmob).
create or replace procedure prcserviceprovider(
    spid          varchar default null,
    catoid        varchar default null,
    catoname      varchar default null,
    spname        varchar default null,
    spmob         varchar default null,
    spmail        varchar default null,
    spstatus      varchar default null,
    fssaino       varchar default null,
    sphoto        varchar default null,
    tradeno       varchar default null,
    tradepic      varchar default null,
    aadharno      varchar default null,
    aadharpic     varchar default null,
    panno         varchar default null,
    panpic        varchar default null,
    dlno          varchar default null,
    dlpic         varchar default null,
    spaddress     varchar default null,
    sppin         varchar default null,
    spaccno       varchar default null,
    spaccname     varchar default null,
    spaccifsc     varchar default null,
    passcode      varchar default null,
    commisiontype varchar default null,
    commision     numeric default null,
    exetype       varchar default null)
language plpgsql
as $$
declare
    v_id varchar;
begin
    case lower(trim(prcserviceprovider.exetype))
    when 'insert' then
        v_id := cs_nextpersonid();
        insert into serviceprovider(spid, catoid, catoname, spname, spmob, spmail, spstatus,
                fssaino, sphoto, tradeno, tradepic, aadharno, aadharpic, panno, panpic, dlno,
                dlpic, spaddress, sppin, spaccno, spaccname, spaccifsc, passcode,
                commisiontype, commision)
        values (v_id, prcserviceprovider.catoid, prcserviceprovider.catoname,
                prcserviceprovider.spname, prcserviceprovider.spmob, prcserviceprovider.spmail,
                prcserviceprovider.spstatus, prcserviceprovider.fssaino,
                prcserviceprovider.sphoto, prcserviceprovider.tradeno,
                prcserviceprovider.tradepic, prcserviceprovider.aadharno,
                prcserviceprovider.aadharpic, prcserviceprovider.panno,
                prcserviceprovider.panpic, prcserviceprovider.dlno, prcserviceprovider.dlpic,
                prcserviceprovider.spaddress, prcserviceprovider.sppin,
                prcserviceprovider.spaccno, prcserviceprovider.spaccname,
                prcserviceprovider.spaccifsc, prcserviceprovider.passcode,
                prcserviceprovider.commisiontype, prcserviceprovider.commision);
        insert into useraddress(userid, mob, uadd, pincode)
        values (v_id, prcserviceprovider.spmob, prcserviceprovider.spaddress,
                prcserviceprovider.sppin);

    when 'update' then
        v_id := trim(prcserviceprovider.spid);
        update serviceprovider s
           set catoid = prcserviceprovider.catoid,
               catoname = prcserviceprovider.catoname,
               spname = prcserviceprovider.spname,
               spmob = prcserviceprovider.spmob,
               spmail = prcserviceprovider.spmail,
               spstatus = prcserviceprovider.spstatus,
               fssaino = prcserviceprovider.fssaino,
               sphoto = prcserviceprovider.sphoto,
               tradeno = prcserviceprovider.tradeno,
               tradepic = prcserviceprovider.tradepic,
               aadharno = prcserviceprovider.aadharno,
               aadharpic = prcserviceprovider.aadharpic,
               panno = prcserviceprovider.panno,
               panpic = prcserviceprovider.panpic,
               dlno = prcserviceprovider.dlno,
               dlpic = prcserviceprovider.dlpic,
               spaddress = prcserviceprovider.spaddress,
               sppin = prcserviceprovider.sppin,
               spaccno = prcserviceprovider.spaccno,
               spaccname = prcserviceprovider.spaccname,
               spaccifsc = prcserviceprovider.spaccifsc,
               passcode = prcserviceprovider.passcode,
               commisiontype = prcserviceprovider.commisiontype,
               commision = prcserviceprovider.commision
         where s.spid = v_id;
        if found then
            update useraddress u
               set mob = prcserviceprovider.spmob,
                   uadd = prcserviceprovider.spaddress,
                   pincode = prcserviceprovider.sppin
             where u.userid = v_id;
        end if;

    when 'delete' then
        v_id := trim(prcserviceprovider.spid);
        delete from serviceprovider s where s.spid = v_id;
        delete from useraddress u where u.userid = v_id;
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/alluser, app/registration: userdtls plus the user's useraddress row.
create or replace procedure prcuserdtls(
    userid      varchar default null,
    fname       varchar default null,
    lname       varchar default null,
    mob         varchar default null,
    mail        varchar default null,
    photo       varchar default null,
    dob         varchar default null,
    agegroup    varchar default null,
    gender      varchar default null,
    usertype    varchar default null,
    userstatus  varchar default null,
    pass        varchar default null,
    uadd        varchar default null,
    pincode     varchar default null,
    bloodgroups varchar default null,
    lat         varchar default null,
    long        varchar default null,
    exetype     varchar default null)
language plpgsql
as $$
declare
    v_id varchar;
begin
    case lower(trim(prcuserdtls.exetype))
    when 'insert' then
        v_id := cs_nextpersonid();
        insert into userdtls(userid, fname, lname, mob, mail, photo, dob, agegroup, gender,
                             usertype, userstatus, pass, bloodgroups)
        values (v_id, prcuserdtls.fname, prcuserdtls.lname, prcuserdtls.mob, prcuserdtls.mail,
                prcuserdtls.photo, prcuserdtls.dob, prcuserdtls.agegroup, prcuserdtls.gender,
                prcuserdtls.usertype, prcuserdtls.userstatus, prcuserdtls.pass,
                prcuserdtls.bloodgroups);
        insert into useraddress(userid, mob, uadd, pincode, lat, long)
        values (v_id, prcuserdtls.mob, prcuserdtls.uadd, prcuserdtls.pincode,
                prcuserdtls.lat, prcuserdtls.long);

    when 'update' then
        v_id := trim(prcuserdtls.userid);
        update userdtls u
           set fname = prcuserdtls.fname,
               lname = prcuserdtls.lname,
               mob = prcuserdtls.mob,
               mail = prcuserdtls.mail,
               photo = prcuserdtls.photo,
               dob = prcuserdtls.dob,
               agegroup = prcuserdtls.agegroup,
               gender = prcuserdtls.gender,
               usertype = prcuserdtls.usertype,
               userstatus = prcuserdtls.userstatus,
               pass = prcuserdtls.pass,
               bloodgroups = prcuserdtls.bloodgroups
         where u.userid = v_id;
        if found then
            update useraddress a
               set mob = prcuserdtls.mob,
                   uadd = prcuserdtls.uadd,
                   pincode = prcuserdtls.pincode,
                   lat = prcuserdtls.lat,
                   long = prcuserdtls.long
             where a.userid = v_id;
        end if;

    when 'delete' then
        v_id := trim(prcuserdtls.userid);
        delete from userdtls u where u.userid = v_id;
        delete from useraddress a where a.userid = v_id;
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/allbookings, app/servicepayment. Insert: status Pending, bookeddate now, bookmonth
-- the month, and the booking's taskstatus row (all flags 0). Update/delete find the row by
-- bookid and prevuserid (the user the booking had when the page loaded it).
create or replace procedure prcbookedpackage(
    bookid      varchar   default null,
    prevuserid  varchar   default null,
    packagename varchar   default null,
    packageid   varchar   default null,
    servicename varchar   default null,
    serviceid   varchar   default null,
    username    varchar   default null,
    userid      varchar   default null,
    mob         varchar   default null,
    email       varchar   default null,
    bookfor     timestamp default null,
    useradd     varchar   default null,
    pincode     varchar   default null,
    exetype     varchar   default null)
language plpgsql
as $$
declare
    v_id varchar;
begin
    case lower(trim(prcbookedpackage.exetype))
    when 'insert' then
        v_id := cs_nextid('bookedpackage', 'bookid');
        insert into bookedpackage(bookid, userid, username, mob, email, packageid, packagename,
                                  serviceid, servicename, bookfor, useradd, pincode,
                                  bookingstatus, bookeddate, bookmonth)
        values (v_id, trim(prcbookedpackage.userid), prcbookedpackage.username,
                prcbookedpackage.mob, prcbookedpackage.email, trim(prcbookedpackage.packageid),
                prcbookedpackage.packagename, trim(prcbookedpackage.serviceid),
                prcbookedpackage.servicename, prcbookedpackage.bookfor,
                prcbookedpackage.useradd, prcbookedpackage.pincode,
                'Pending', now(), extract(month from now())::int);
        insert into taskstatus(bookid, userid, processing, complete, delivered)
        values (v_id, trim(prcbookedpackage.userid), 0, 0, 0);

    when 'update' then
        update bookedpackage b
           set userid = trim(prcbookedpackage.userid),
               username = prcbookedpackage.username,
               mob = prcbookedpackage.mob,
               email = prcbookedpackage.email,
               packageid = trim(prcbookedpackage.packageid),
               packagename = prcbookedpackage.packagename,
               serviceid = trim(prcbookedpackage.serviceid),
               servicename = prcbookedpackage.servicename,
               bookfor = prcbookedpackage.bookfor,
               useradd = prcbookedpackage.useradd,
               pincode = prcbookedpackage.pincode
         where b.bookid = trim(prcbookedpackage.bookid)
           and b.userid = trim(prcbookedpackage.prevuserid);
        update taskstatus t
           set userid = trim(prcbookedpackage.userid)
         where t.bookid = trim(prcbookedpackage.bookid)
           and t.userid = trim(prcbookedpackage.prevuserid);

    when 'delete' then
        delete from bookedpackage b
         where b.bookid = trim(prcbookedpackage.bookid)
           and b.userid = trim(prcbookedpackage.prevuserid);
        delete from taskstatus t
         where t.bookid = trim(prcbookedpackage.bookid)
           and t.userid = trim(prcbookedpackage.prevuserid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- SP/taskdetails (task started): the SP's bill for the booking, 'Waiting' until the SP
-- enters the amount on SP/success (which sets it and 'Pending'); admin pays: 'Done'.
create or replace procedure prcspbilltoadmin(
    bookid    varchar default null,
    userid    varchar default null,
    packageid varchar default null,
    spmob     varchar default null,
    exetype   varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    if lower(trim(prcspbilltoadmin.exetype)) = 'insert' then
        if not exists (select 1 from spbilltoadmin b
                        where b.bookid = trim(prcspbilltoadmin.bookid)
                          and b.userid = trim(prcspbilltoadmin.userid)) then
            v_newid := cs_nextid('spbilltoadmin', 'spbillid');
            insert into spbilltoadmin(spbillid, bookid, userid, packageid, spmob, amount,
                                      amtstatus)
            values (v_newid, trim(prcspbilltoadmin.bookid),
                    trim(prcspbilltoadmin.userid), trim(prcspbilltoadmin.packageid),
                    trim(prcspbilltoadmin.spmob), 0, 'Waiting');
        end if;
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- SP/success: the customer's bill, 'Pending' until the customer picks COD ('Processing')
-- and admin records it ('Admin Collect'). totamount = the bill; amount = the SP's share
-- after the admin's commission from serviceprovider (spmob = billby): commisiontype
-- Percentage takes commision percent of the bill; Flat takes commision as an amount.
create or replace procedure prcuserbilltoadmin(
    bookid    varchar default null,
    userid    varchar default null,
    packageid varchar default null,
    amount    numeric default null,
    billby    varchar default null,
    exetype   varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
    v_type  varchar;
    v_com   numeric;
    v_total numeric(18,2);
    v_share numeric(18,2);
begin
    if lower(trim(prcuserbilltoadmin.exetype)) is distinct from 'insert' then
        return;
    end if;

    v_total := prcuserbilltoadmin.amount;
    select s.commisiontype, s.commision into v_type, v_com
      from serviceprovider s
     where s.spmob = trim(prcuserbilltoadmin.billby)
     order by s.sl desc
     limit 1;
    v_com := coalesce(v_com, 0);
    if v_type = 'Percentage' then
        v_share := round(v_total - v_total * v_com / 100, 2);
    else
        v_share := v_total - v_com;
    end if;

    update userbilltoadmin u
       set totamount = v_total, amount = v_share, billby = trim(prcuserbilltoadmin.billby),
           packageid = trim(prcuserbilltoadmin.packageid), paydate = now()
     where u.bookid = trim(prcuserbilltoadmin.bookid)
       and u.userid = trim(prcuserbilltoadmin.userid)
       and u.paystatus = 'Pending';
    if not found then
        v_newid := cs_nextid('userbilltoadmin', 'ubillid');
        insert into userbilltoadmin(ubillid, bookid, userid, packageid, billby, totamount,
                                    amount, paystatus, paydate)
        values (v_newid, trim(prcuserbilltoadmin.bookid),
                trim(prcuserbilltoadmin.userid), trim(prcuserbilltoadmin.packageid),
                trim(prcuserbilltoadmin.billby), v_total, v_share, 'Pending', now());
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- app/suggestion
create or replace procedure prcsuggestion(
    mob      varchar default null,
    username varchar default null,
    sugdesc  text    default null,
    exetype  varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    if lower(trim(prcsuggestion.exetype)) = 'insert' then
        v_newid := cs_nextid('suggestion', 'sugid');
        insert into suggestion(sugid, mob, username, sugdesc, suggstatus)
        values (v_newid, prcsuggestion.mob, prcsuggestion.username,
                prcsuggestion.sugdesc, 'Pending');
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/subscription, app/subspay. Insert: 'Pending', with the `cool` setting's days.
-- Update/delete find the row by subscriptionid and prevuserid.
create or replace procedure prcsubscription(
    subscriptionid varchar default null,
    prevuserid     varchar default null,
    paytype        varchar default null,
    packagename    varchar default null,
    packageid      varchar default null,
    username       varchar default null,
    userid         varchar default null,
    mob            varchar default null,
    mail           varchar default null,
    duration       integer default null,
    amount         numeric default null,
    remark         varchar default null,
    cool           integer default null,
    exetype        varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
begin
    case lower(trim(prcsubscription.exetype))
    when 'insert' then
        v_newid := cs_nextid('subscription', 'subscriptionid');
        insert into subscription(subscriptionid, userid, username, mob, mail, packageid,
                                 packagename, duration, amount, remark, paytype, cool,
                                 substatus)
        values (v_newid, trim(prcsubscription.userid),
                prcsubscription.username, prcsubscription.mob, prcsubscription.mail,
                trim(prcsubscription.packageid), prcsubscription.packagename,
                prcsubscription.duration, prcsubscription.amount, prcsubscription.remark,
                prcsubscription.paytype, prcsubscription.cool, 'Pending');
    when 'update' then
        update subscription s
           set userid = trim(prcsubscription.userid),
               username = prcsubscription.username,
               mob = prcsubscription.mob,
               mail = prcsubscription.mail,
               packageid = trim(prcsubscription.packageid),
               packagename = prcsubscription.packagename,
               duration = prcsubscription.duration,
               amount = prcsubscription.amount,
               remark = prcsubscription.remark,
               paytype = prcsubscription.paytype,
               cool = prcsubscription.cool
         where s.subscriptionid = trim(prcsubscription.subscriptionid)
           and s.userid = trim(prcsubscription.prevuserid);
    when 'delete' then
        delete from subscription s
         where s.subscriptionid = trim(prcsubscription.subscriptionid)
           and s.userid = trim(prcsubscription.prevuserid);
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/subscription (approve): sets the subscription's status from the drop-down and,
-- when approved, makes the cash-collection row for the delivery person: cr = amount,
-- amtstatus 'Pending'.
create or replace procedure prcsubsapvassign(
    apvid          varchar default null,
    packageid      varchar default null,
    packagename    varchar default null,
    username       varchar default null,
    userid         varchar default null,
    subscriptionid varchar default null,
    usermob        varchar default null,
    dboyname       varchar default null,
    dboymob        varchar default null,
    amount         numeric default null,
    duration       integer default null,
    apvstatus      varchar default null,
    apvremark      varchar default null,
    exetype        varchar default null)
language plpgsql
as $$
declare
    v_newid varchar;
    v_status varchar;
begin
    if lower(trim(prcsubsapvassign.exetype)) is distinct from 'insert' then
        return;
    end if;

    v_status := trim(prcsubsapvassign.apvstatus);

    update subscription s
       set substatus = v_status
     where s.subscriptionid = trim(prcsubsapvassign.subscriptionid)
       and s.userid = trim(prcsubsapvassign.userid);

    if v_status = 'Approved' then
        v_newid := cs_nextid('subscriptioncollect', 'colid');
        insert into subscriptioncollect(colid, subscriptionid, userid, username, usermob,
                                        packageid, packagename, duration, dboyname, dboymob,
                                        cr, dr, amtstatus, apvremark)
        values (v_newid,
                trim(prcsubsapvassign.subscriptionid), trim(prcsubsapvassign.userid),
                prcsubsapvassign.username, trim(prcsubsapvassign.usermob),
                trim(prcsubsapvassign.packageid), prcsubsapvassign.packagename,
                prcsubsapvassign.duration, prcsubsapvassign.dboyname,
                trim(prcsubsapvassign.dboymob), prcsubsapvassign.amount, 0, 'Pending',
                prcsubsapvassign.apvremark);
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/subspaycol (cash received from the delivery person): closes the collection row
-- ('Collected', dr = cr), records the payment and the customer's ledger entry
-- (useraccount: dr = amount, remark2 = subscriptionid) and starts the cooling period:
-- status 'Cooling', startdate = today + cool days, enddate = startdate + duration months.
create or replace procedure prcpayments(
    dboymob varchar default null,
    colid   varchar default null,
    exetype varchar default null)
language plpgsql
as $$
declare
    c   subscriptioncollect%rowtype;
    s   subscription%rowtype;
    v_start timestamp;
begin
    if lower(trim(prcpayments.exetype)) is distinct from 'insert' then
        return;
    end if;

    select * into c
      from subscriptioncollect t
     where t.colid = trim(prcpayments.colid)
       and t.dboymob = trim(prcpayments.dboymob)
       and t.amtstatus = 'Pending'
     order by t.sl desc
     limit 1;
    if not found then
        return;
    end if;

    select * into s
      from subscription t
     where t.subscriptionid = c.subscriptionid
       and t.userid = c.userid
     order by t.sl desc
     limit 1;

    update subscriptioncollect t
       set amtstatus = 'Collected', dr = t.cr
     where t.sl = c.sl;

    insert into payments(colid, subscriptionid, userid, username, mob, packageid,
                         packagename, amount, paytype, paydate, dboyname, dboymob)
    values (c.colid, c.subscriptionid, c.userid, c.username, c.usermob, c.packageid,
            c.packagename, c.cr, s.paytype, now(), c.dboyname, c.dboymob);

    insert into useraccount(mob, userid, cr, dr, trandate, remark, remark2)
    values (c.usermob, c.userid, 0, round(c.cr, 2), now(),
            'Subscription ' || c.packagename, c.subscriptionid);

    if s.sl is not null then
        v_start := current_date + s.cool;
        update subscription t
           set substatus = 'Cooling',
               startdate = v_start,
               enddate = v_start + make_interval(months => t.duration)
         where t.sl = s.sl;
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/checksubscription: Cooling -> Active once the start date has come,
-- Active -> Deactive once the end date has passed.
create or replace procedure prcchksubscription(
    exetype varchar default null)
language plpgsql
as $$
begin
    if lower(trim(prcchksubscription.exetype)) = 'check' then
        update subscription
           set substatus = 'Active'
         where substatus = 'Cooling'
           and startdate is not null
           and startdate <= now();
        update subscription
           set substatus = 'Deactive'
         where substatus = 'Active'
           and enddate is not null
           and enddate <= now();
    end if;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/createClinic, AllClinic (exe: INSERT / Update / DELETE; key SL).
create or replace procedure manageclinic(
    exe               varchar default null,
    sl                integer default null,
    clinicname        varchar default null,
    clinicdescription text    default null,
    pincode           varchar default null,
    clinicaddress     varchar default null,
    city              varchar default null,
    district          varchar default null,
    state             varchar default null,
    country           varchar default null,
    phonenumber       varchar default null,
    email             varchar default null,
    ownername         varchar default null,
    ownernumber       varchar default null,
    whatsapp          varchar default null,
    registrationdate  varchar default null,
    nabl              varchar default null,
    nablnumber        varchar default null,
    regnumber         varchar default null,
    status            varchar default null)
language plpgsql
as $$
begin
    case lower(trim(manageclinic.exe))
    when 'insert' then
        insert into clinic(clinicname, clinicdescription, pincode, clinicaddress, city,
                           district, state, country, phonenumber, email, ownername,
                           ownernumber, whatsapp, registrationdate, nabl, nablnumber,
                           regnumber, status)
        values (manageclinic.clinicname, manageclinic.clinicdescription, manageclinic.pincode,
                manageclinic.clinicaddress, manageclinic.city, manageclinic.district,
                manageclinic.state, manageclinic.country, manageclinic.phonenumber,
                manageclinic.email, manageclinic.ownername, manageclinic.ownernumber,
                manageclinic.whatsapp, manageclinic.registrationdate, manageclinic.nabl,
                manageclinic.nablnumber, manageclinic.regnumber, manageclinic.status);
    when 'update' then
        update clinic c
           set clinicname = manageclinic.clinicname,
               clinicdescription = manageclinic.clinicdescription,
               pincode = manageclinic.pincode,
               clinicaddress = manageclinic.clinicaddress,
               city = manageclinic.city,
               district = manageclinic.district,
               state = manageclinic.state,
               country = manageclinic.country,
               phonenumber = manageclinic.phonenumber,
               email = manageclinic.email,
               ownername = manageclinic.ownername,
               ownernumber = manageclinic.ownernumber,
               whatsapp = manageclinic.whatsapp,
               registrationdate = manageclinic.registrationdate,
               nabl = manageclinic.nabl,
               nablnumber = manageclinic.nablnumber,
               regnumber = manageclinic.regnumber,
               status = manageclinic.status
         where c.sl = manageclinic.sl;
    when 'delete' then
        delete from clinic c where c.sl = manageclinic.sl;
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/AssignTest (exetype: Insert / Update / Delete; key sl).
create or replace procedure sp_manage_clinictest(
    exetype         varchar default null,
    sl              integer default null,
    clinicid        integer default null,
    clinicname      varchar default null,
    testname        varchar default null,
    testdescription text    default null,
    testprice       numeric default null,
    discount        numeric default null,
    testshort       varchar default null,
    status          varchar default null)
language plpgsql
as $$
begin
    case lower(trim(sp_manage_clinictest.exetype))
    when 'insert' then
        insert into clinictest(clinicid, clinicname, testname, testdescription, testprice,
                               discount, testshort, status)
        values (sp_manage_clinictest.clinicid, sp_manage_clinictest.clinicname,
                sp_manage_clinictest.testname, sp_manage_clinictest.testdescription,
                sp_manage_clinictest.testprice, sp_manage_clinictest.discount,
                sp_manage_clinictest.testshort, sp_manage_clinictest.status);
    when 'update' then
        update clinictest t
           set clinicid = sp_manage_clinictest.clinicid,
               clinicname = sp_manage_clinictest.clinicname,
               testname = sp_manage_clinictest.testname,
               testdescription = sp_manage_clinictest.testdescription,
               testprice = sp_manage_clinictest.testprice,
               discount = sp_manage_clinictest.discount,
               testshort = sp_manage_clinictest.testshort,
               status = sp_manage_clinictest.status
         where t.sl = sp_manage_clinictest.sl;
    when 'delete' then
        delete from clinictest t where t.sl = sp_manage_clinictest.sl;
    else
        null;
    end case;
end;
$$;

------------------------------------------------------------------------------------------
-- admin/testmaster (exetype: INSERT / UPDATE / DELETE). The page's key is sl, sent as
-- testid; testid is set to sl on insert.
create or replace procedure sp_manage_testmaster(
    exetype         varchar default null,
    testid          integer default null,
    testname        varchar default null,
    testdescription text    default null,
    testshort       varchar default null,
    status          varchar default null)
language plpgsql
as $$
declare
    v_sl integer;
begin
    case lower(trim(sp_manage_testmaster.exetype))
    when 'insert' then
        insert into testmaster(testname, testdescription, testshort, status)
        values (sp_manage_testmaster.testname, sp_manage_testmaster.testdescription,
                sp_manage_testmaster.testshort, sp_manage_testmaster.status)
        returning testmaster.sl into v_sl;
        update testmaster t set testid = v_sl where t.sl = v_sl;
    when 'update' then
        update testmaster t
           set testname = sp_manage_testmaster.testname,
               testdescription = sp_manage_testmaster.testdescription,
               testshort = sp_manage_testmaster.testshort,
               status = sp_manage_testmaster.status
         where t.sl = sp_manage_testmaster.testid;
    when 'delete' then
        delete from testmaster t where t.sl = sp_manage_testmaster.testid;
    else
        null;
    end case;
end;
$$;
