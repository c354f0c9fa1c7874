-- Stand-in for the framework's own tables, on SQLite; the screen's rows in them are in
-- src/UID02153A.sql.

-- The rights of a logon on a screen: ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE.
CREATE TABLE ZZDOCSRIGHT (
    UID_CODE varchar(20) NOT NULL,
    LOGON_ID varchar(20) NOT NULL,
    RIGHT_CODE varchar(20) NOT NULL,
    PRIMARY KEY (UID_CODE, LOGON_ID, RIGHT_CODE)
);

-- The data security of a logon on a table: the codes given to the rows it adds, and the highest
-- ZSECURITY_RIGHT of the rows it may see.
CREATE TABLE ZZDATAAUTH (
    TABLE_NAME varchar(30) NOT NULL,
    LOGON_ID varchar(20) NOT NULL,
    SECURITY_CODE1 varchar(20) NOT NULL DEFAULT '',
    SECURITY_CODE2 varchar(20) NOT NULL DEFAULT '',
    SECURITY_CODE3 varchar(20) NOT NULL DEFAULT '',
    SECURITY_CODE4 varchar(20) NOT NULL DEFAULT '',
    SECURITY_CODE5 varchar(20) NOT NULL DEFAULT '',
    SECURITY_CODE6 varchar(20) NOT NULL DEFAULT '',
    SECURITY_RIGHT int NOT NULL DEFAULT 0,
    PRIMARY KEY (TABLE_NAME, LOGON_ID)
);

-- Settings, YES or NO.
CREATE TABLE ZZSETTING (
    SETTING_CODE varchar(30) NOT NULL PRIMARY KEY,
    SETTING_VALUE varchar(10) NOT NULL
);

-- The values that a new record of a screen starts with.
CREATE TABLE ZZDEFAULT (
    UID_CODE varchar(20) NOT NULL,
    COLUMN_NAME varchar(30) NOT NULL,
    DEFAULT_VALUE varchar(200) NOT NULL DEFAULT '',
    PRIMARY KEY (UID_CODE, COLUMN_NAME)
);

-- Stored queries: the selected columns as TABLE.COLUMN, comma-separated, the FROM list and the order.
CREATE TABLE ZZUSQL (
    USQL_CODE varchar(20) NOT NULL PRIMARY KEY,
    SELECT_LIST varchar(2000) NOT NULL,
    FROM_LIST varchar(2000) NOT NULL,
    ORDER_BY varchar(200) NOT NULL DEFAULT ''
);

-- The captions of a screen's labels.
CREATE TABLE ZZCAPTION (
    UID_CODE varchar(20) NOT NULL,
    LABEL_ID varchar(60) NOT NULL,
    CAPTION varchar(200) NOT NULL,
    PRIMARY KEY (UID_CODE, LABEL_ID)
);

-- The user-defined fields of a screen. CDF_TP_CODE: D date, L check box, N number, else text.
CREATE TABLE ZZCDF (
    UID_CODE varchar(20) NOT NULL,
    CDF_CODE varchar(30) NOT NULL,
    CDF_NAME01 varchar(60) NOT NULL DEFAULT '',
    CDF_TP_CODE varchar(1) NOT NULL DEFAULT '',
    CDF_LENGTH int NOT NULL DEFAULT 20,
    DECIMAL_POINT int NOT NULL DEFAULT 0,
    STATUS_CODE varchar(60) NOT NULL DEFAULT 'ADDNEW,UPDATE',
    COLUMN_NULLABLE int NOT NULL DEFAULT 1,
    LABEL_ID varchar(60) NOT NULL DEFAULT '',
    ORDINAL int NOT NULL DEFAULT 0,
    PRIMARY KEY (UID_CODE, CDF_CODE)
);

-- Toolbar buttons by set. A button posts EVENT_ARGS as ZZEventArgs (an empty one: the event of
-- the current view status) and EVENT_STATUS as ZZEventStatus.
CREATE TABLE ZZBTNS (
    BTNS_CODE varchar(30) NOT NULL,
    BTN_CODE varchar(30) NOT NULL,
    ORDINAL int NOT NULL,
    CAPTION varchar(60) NOT NULL,
    EVENT_ARGS varchar(60) NOT NULL,
    EVENT_STATUS varchar(20) NOT NULL,
    PRIMARY KEY (BTNS_CODE, BTN_CODE)
);

INSERT INTO ZZBTNS (BTNS_CODE, BTN_CODE, ORDINAL, CAPTION, EVENT_ARGS, EVENT_STATUS) VALUES
    ('UPDATE', 'FIRST', 1, 'First', 'RETRIEVE,FIRST', 'VIEW'),
    ('UPDATE', 'PREV', 2, 'Prev', 'RETRIEVE,PREV', 'VIEW'),
    ('UPDATE', 'NEXT', 3, 'Next', 'RETRIEVE,NEXT', 'VIEW'),
    ('UPDATE', 'LAST', 4, 'Last', 'RETRIEVE,LAST', 'VIEW'),
    ('UPDATE', 'NEW', 5, 'New', 'DEFAULT', 'ADDNEW'),
    ('UPDATE', 'EDIT', 6, 'Edit', 'RETRIEVE', 'UPDATE'),
    ('UPDATE', 'SAVE', 7, 'Save', '', 'VIEW'),
    ('UPDATE', 'DELETE', 8, 'Delete', 'DELETE', 'VIEW'),
    ('UPDATE', 'CANCEL', 9, 'Cancel', 'RETRIEVE,CANCEL', 'VIEW');
