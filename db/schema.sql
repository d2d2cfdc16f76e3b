-- db/schema.sql -- tables of database `cs` (PostgreSQL 15, behind the TDS stand-in).
--
-- Load once into a fresh database:
--   psql -v ON_ERROR_STOP=1 -d cs -f db/schema.sql -f db/procedures.sql
--
-- Derived from the code's SQL, its dr["..."] reads and its procedure calls.
-- * Every table has an identity `sl`; the code orders, counts and (for Clinic,
--   clinictest, testmaster) keys rows by it.
-- * Business ids (pinid, packageid, userid, spid, bookid, subscriptionid, ...) are
--   varchar holding numbers assigned by the procedures (inserts pass "0").  They are
--   not integer because the code compares them with values that may be '' (e.g. the
--   app master's `packageid=@packageid` with `pid ?? ""` on every page, `userid ?? ""`),
--   which PostgreSQL rejects for integer columns, and because servicetosp.spid holds
--   a 10-digit mobile number.
-- * char(100) where the code compares space-padded values: userdtls.bloodgroups
--   ("Select Blood Group" + padding), useraddress.lat / long ("Admin add" + padding).
-- * Dates the code only round-trips as text (userdtls.dob, clinic.registrationdate)
--   are varchar; dates it computes with are timestamp.
-- * Names are unquoted (lowercase in PostgreSQL); the code's reads are case-insensitive.
-- * No seed data. The first admin is a userdtls row with usertype 'Admin' and
--   userstatus 'Active', signing in with mail and pass, e.g.
--   insert into userdtls(userid, fname, mail, pass, usertype, userstatus)
--   values ('1', 'Admin', 'admin@example.com', 'secret', 'Admin', 'Active');

-- Pincodes served (admin/addpincode).
create table addpincode (
    sl        serial primary key,
    pinid     varchar,
    pincode   varchar,
    pinstatus varchar,          -- 'Active' / ...
    remark    varchar
);

-- Business categories (admin/businesscato).
create table businesscato (
    sl         serial primary key,
    catoid     varchar,
    catoname   varchar,
    catostatus varchar
);

-- Services (admin/services).
create table services (
    sl            serial primary key,
    serviceid     varchar,
    servicename   varchar,
    servicestatus varchar,
    remark        varchar
);

-- Packages (admin/package); amount is the monthly price.
create table packages (
    sl            serial primary key,
    packageid     varchar,
    packagename   varchar,
    amount        numeric(18,2),
    packagestatus varchar,
    packagedesc   text
);

-- Services in a package (admin/package modal).
create table packagetoservice (
    sl          serial primary key,
    ptosid      varchar,
    packageid   varchar,
    packagename varchar,
    serviceid   varchar,
    servicename varchar,
    remark      varchar
);

-- Pincodes where a package is offered (admin/pintopackage).
create table pintopackage (
    sl          serial primary key,
    ptopid      varchar,
    packageid   varchar,
    packagename varchar,
    pincode     varchar,
    remark      varchar
);

-- Service providers (admin/serviceprovider). Their address is also kept in
-- useraddress with userid = spid. commisiontype/commision: the admin's share of
-- a customer bill (percentage or flat amount, see prcuserbilltoadmin).
create table serviceprovider (
    sl            serial primary key,
    spid          varchar,
    catoid        varchar,
    catoname      varchar,
    spname        varchar,
    spmob         varchar,
    spmail        varchar,
    spstatus      varchar,
    fssaino       varchar,
    sphoto        varchar,
    tradeno       varchar,
    tradepic      varchar,
    aadharno      varchar,
    aadharpic     varchar,
    panno         varchar,
    panpic        varchar,
    dlno          varchar,
    dlpic         varchar,
    spaddress     varchar,
    sppin         varchar,
    spaccno       varchar,
    spaccname     varchar,
    spaccifsc     varchar,
    passcode      varchar,
    commisiontype varchar,
    commision     numeric(18,2)
);

-- Pincodes of an SP (admin/pintosp); spmob is the SP's mobile (SP task lists match it).
create table pintosp (
    sl       serial primary key,
    ptospid  varchar,
    spid     varchar,
    spname   varchar,
    spmob    varchar,
    pincode  varchar,
    remark   varchar
);

-- Services of an SP (admin/servicetosp); spid holds the SP's MOBILE.
create table servicetosp (
    sl          serial primary key,
    stospid     varchar,
    serviceid   varchar,
    servicename varchar,
    spid        varchar,
    spname      varchar,
    sstatus     varchar,
    remark      varchar
);

-- Users, customers and admins (admin/alluser, app/registration, admin/login).
create table userdtls (
    sl          serial primary key,
    userid      varchar,
    fname       varchar,
    lname       varchar,
    mob         varchar,
    mail        varchar,
    photo       varchar,
    dob         varchar,
    agegroup    varchar,
    gender      varchar,
    usertype    varchar,        -- 'User' / 'Admin'
    userstatus  varchar,        -- 'Active' / ...
    pass        varchar,
    bloodgroups char(100)
);

-- Addresses of users (userid) and of service providers (userid = spid).
create table useraddress (
    sl      serial primary key,
    userid  varchar,
    mob     varchar,
    uadd    varchar,
    pincode varchar,
    lat     char(100),
    long    char(100)
);

-- Bookings. bookingstatus: Pending -> Processing -> Complete -> Delivered.
-- dboyid/dboymob/dboyname: the SP who started the task.
create table bookedpackage (
    sl            serial primary key,
    bookid        varchar,
    userid        varchar,
    username      varchar,
    mob           varchar,
    email         varchar,
    packageid     varchar,
    packagename   varchar,
    serviceid     varchar,
    servicename   varchar,
    bookfor       timestamp,
    useradd       varchar,
    pincode       varchar,
    bookingstatus varchar,
    bookeddate    timestamp,
    bookmonth     integer,
    dboyid        varchar,
    dboymob       varchar,
    dboyname      varchar
);

-- Progress flags of a booking, read and set by SP/taskdetails (0/1).
create table taskstatus (
    sl         serial primary key,
    bookid     varchar,
    userid     varchar,
    processing integer default 0,
    complete   integer default 0,
    delivered  integer default 0
);

-- SP's bill for a task: Waiting (task started) -> Pending (SP entered amount) -> Done (admin paid).
create table spbilltoadmin (
    sl        serial primary key,
    spbillid  varchar,
    bookid    varchar,
    userid    varchar,
    packageid varchar,
    spmob     varchar,
    amount    numeric(18,2),
    amtstatus varchar,
    transid   varchar,
    remark    varchar
);

-- Customer's bill: Pending -> Processing (customer chose COD) -> Admin Collect.
-- totamount = the bill, amount = the SP's share after commission.
create table userbilltoadmin (
    sl        serial primary key,
    ubillid   varchar,
    bookid    varchar,
    userid    varchar,
    packageid varchar,
    billby    varchar,          -- SP's mobile
    totamount numeric(18,2),
    amount    numeric(18,2),
    paystatus varchar,
    paytype   varchar,
    paydate   timestamp,
    transid   varchar,
    remark    varchar
);

-- Subscriptions: Pending -> Approved (admin) -> Cooling (cash collected)
-- -> Active (startdate reached) -> Deactive (enddate passed).
create table subscription (
    sl             serial primary key,
    subscriptionid varchar,
    userid         varchar,
    username       varchar,
    mob            varchar,
    mail           varchar,
    packageid      varchar,
    packagename    varchar,
    duration       integer,     -- months
    amount         numeric(18,2),
    remark         varchar,
    paytype        varchar,
    cool           integer,     -- cooling days before start
    substatus      varchar,
    startdate      timestamp,
    enddate        timestamp
);

-- Cash to collect for an approved subscription (cr = amount), amtstatus Pending -> Collected.
create table subscriptioncollect (
    sl             serial primary key,
    colid          varchar,
    subscriptionid varchar,
    userid         varchar,
    username       varchar,
    usermob        varchar,
    packageid      varchar,
    packagename    varchar,
    duration       integer,
    dboyname       varchar,
    dboymob        varchar,
    cr             numeric(18,2),
    dr             numeric(18,2),
    amtstatus      varchar,
    apvremark      varchar
);

-- Payments received (subscription cash collections).
create table payments (
    sl             serial primary key,
    colid          varchar,
    subscriptionid varchar,
    userid         varchar,
    username       varchar,
    mob            varchar,
    packageid      varchar,
    packagename    varchar,
    amount         numeric(18,2),
    paytype        varchar,
    paydate        timestamp,
    dboyname       varchar,
    dboymob        varchar
);

-- Customer ledger (app transactions); remark2 = subscriptionid.
create table useraccount (
    sl       serial primary key,
    mob      varchar,
    userid   varchar,
    cr       numeric(18,2),
    dr       numeric(18,2),
    trandate timestamp,
    remark   varchar,
    remark2  varchar
);

-- Customer suggestions: Pending / Processing / Solved.
create table suggestion (
    sl         serial primary key,
    sugid      varchar,
    mob        varchar,
    username   varchar,
    sugdesc    text,
    suggstatus varchar
);

-- Clinics (admin/createClinic, AllClinic; app/cliniclist). Keyed by SL.
create table clinic (
    sl                serial primary key,
    clinicname        varchar,
    clinicdescription text,
    pincode           varchar,
    clinicaddress     varchar,
    city              varchar,
    district          varchar,
    state             varchar,
    country           varchar,
    phonenumber       varchar,
    email             varchar,
    ownername         varchar,
    ownernumber       varchar,
    whatsapp          varchar,
    registrationdate  varchar,
    nabl              varchar,
    nablnumber        varchar,
    regnumber         varchar,
    status            varchar      -- 'Active' / 'Inactive'
);

-- Lab tests (admin/testmaster); testid = sl.
create table testmaster (
    sl              serial primary key,
    testid          integer,
    testname        varchar,
    testdescription text,
    testshort       varchar,
    status          varchar
);

-- Tests offered by a clinic (admin/AssignTest; app/testbookingpage, testdetail).
-- clinicid = clinic.sl; discount is the offer price shown to customers.
create table clinictest (
    sl              serial primary key,
    clinicid        integer,
    clinicname      varchar,
    testname        varchar,
    testdescription text,
    testprice       numeric(18,2),
    discount        numeric(18,2),
    testshort       varchar,
    status          varchar
);
