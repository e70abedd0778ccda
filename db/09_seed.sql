-- Seed rows for every screen and helper. psql variable sysmgr: the OS user (upper case) who loads the
-- database, made system manager of FALCOERP and FSM.

SET search_path = minono, public;

INSERT INTO System VALUES ('FALCOERP', 'Y', 'FALCO ERP'), ('FSM', 'N', 'FSM'), ('TMS', 'N', 'TMS');

INSERT INTO CONFIG VALUES ('SYSCODE', 'SYS'), ('CVEPLA', 'P01'), ('LOCATION', 'MX1');

INSERT INTO AutPlantsLocation VALUES ('P01', 'MX1', 'PLA'), ('P02', 'MX1', 'PLA'), ('P03', 'MX1', 'PLA');

INSERT INTO SystemCompany VALUES ('FALCOERP', 'C01', 'Y'), ('FALCOERP', 'C02', 'Y'), ('FALCOERP', 'C03', 'Y'), ('FSM', 'C01', 'Y'), ('FSM', 'C02', 'Y');

INSERT INTO EmailConfig VALUES ('COM', 'C01', '@falco.example', 'erp@falco.example', 'erp', 'erp'),
                               ('COM', 'C02', '@two.example', 'erp@two.example', 'erp', 'erp');

INSERT INTO Module VALUES
    ('FALCOERP', 'ADM', 1, 'Administration', '&Administration'),
    ('FALCOERP', 'INV', 2, 'Inventory', '&Inventory'),
    ('FSM', 'SRC', 1, 'Sourcing', '&Sourcing');

-- Options: Code, Module, Menu, SeqMenu, Seq, Tab, Descr, Hide, AccessBy, FormName
INSERT INTO MenuOptions VALUES
    ('FALCOERP', 'SEC01', 'ADM', '&Security', 1, 1, 0, '&Users', 'N', 'C', 'frmUsers'),
    ('FALCOERP', 'SEC02', 'ADM', '&Security', 1, 2, 0, '&Roles', 'N', 'C', 'frmRoles'),
    ('FALCOERP', 'CAT01', 'ADM', '&Catalogs', 2, 1, 0, 'Document &Types', 'N', 'P', 'frmDocumentTypes'),
    ('FALCOERP', 'CAT02', 'ADM', '&Catalogs', 2, 2, 0, 'Customer &Details', 'N', 'P', 'frmCustomerDetails'),
    ('FALCOERP', 'INV01', 'INV', '&Stock', 1, 1, 0, 'Stock &Count', 'Y', 'P', 'frmStockCount'),
    ('FALCOERP', 'INV02', 'INV', '&Stock', 1, 2, 0, 'Stock &Report', 'N', 'P', 'frmStockReport'),
    ('FSM', 'FSM01', 'SRC', '&Security', 1, 1, 0, '&Users', 'N', 'C', 'frmUsers'),
    ('FSM', 'FSM02', 'SRC', '&Security', 1, 2, 0, '&Roles', 'N', 'C', 'frmRoles'),
    ('FSM', 'FSM03', 'SRC', '&Catalogs', 2, 1, 0, 'Document &Types', 'N', 'C', 'frmDocumentTypes');
-- Stock Count is done by the user's employee on the floor (the Supervisor rows of the user's plants).
UPDATE MenuOptions SET ReqEmpID = 'Y' WHERE SystemCode = 'FALCOERP' AND Code = 'INV01';

-- Screen options: the toolbar buttons (by their tool tip) and the rights the screens check.
INSERT INTO MenuOptionsScreen (SystemCode, Code, Opt, Descr, Seq)
    SELECT S.SystemCode, S.Code, O.Opt, O.Descr, O.Opt::integer
      FROM (VALUES ('FALCOERP', 'SEC01'), ('FSM', 'FSM01')) S (SystemCode, Code),
           (VALUES ('1', 'Add'), ('2', 'Approve'), ('3', 'Delete'), ('4', 'Request'), ('5', 'View'), ('6', 'Simulate'), ('7', 'Simulate PIN')) O (Opt, Descr)
    UNION ALL
    SELECT S.SystemCode, S.Code, O.Opt, O.Descr, O.Opt::integer
      FROM (VALUES ('FALCOERP', 'SEC02'), ('FSM', 'FSM02')) S (SystemCode, Code),
           (VALUES ('1', 'Add'), ('2', 'Modify'), ('3', 'Delete'), ('4', 'View')) O (Opt, Descr)
    UNION ALL
    SELECT S.SystemCode, S.Code, O.Opt, O.Descr, O.Opt::integer
      FROM (VALUES ('FALCOERP', 'CAT01'), ('FSM', 'FSM03')) S (SystemCode, Code),
           (VALUES ('1', 'Add'), ('2', 'Modify'), ('3', 'View')) O (Opt, Descr);

INSERT INTO Roles VALUES
    ('FALCOERP', 'NOACC-C', 'No access (company)', 'S', 'C', 'Y'),
    ('FALCOERP', 'NOACC-P', 'No access (plant)', 'S', 'P', 'Y'),
    ('FALCOERP', 'VIEWER', 'Security viewer', 'U', 'C', 'N'),
    ('FSM', 'FNOACC-C', 'No access (company)', 'S', 'C', 'Y'),
    ('FSM', 'FNOACC-P', 'No access (plant)', 'S', 'P', 'Y');

INSERT INTO RoleAccess VALUES ('FALCOERP', 'VIEWER', 'SEC01'), ('FALCOERP', 'VIEWER', 'SEC015');

INSERT INTO UserName (SystemCode, UserCode, UserName, Company, Location, LastModifiedDate, LastModifiedUser, DeptCode, UserType, Emp, SubType, EmailDomain, ReplicationStatus, IsReportTo, Email)
VALUES ('FALCOERP', :'sysmgr', 'System Manager', 'C01', 'MX', localtimestamp, :'sysmgr', 10, 'S', 1001, '', 'falco.example', 'N', 'Y', ''),
       ('FALCOERP', 'JPEREZ', 'Juan Perez', 'C01', 'MX', localtimestamp, :'sysmgr', 20, 'N', 1002, '', 'falco.example', 'N', 'N', ''),
       ('FALCOERP', 'PISO1', 'Shop Floor 1', 'C01', 'MX', localtimestamp, :'sysmgr', 20, 'G', NULL, '', '', 'N', 'N', ''),
       ('FSM', :'sysmgr', 'System Manager', 'C01', 'MX', localtimestamp, :'sysmgr', 10, 'S', 1001, '', 'falco.example', 'N', 'Y', '');

-- The system manager holds every option (and screen option) in every plant or company.
INSERT INTO UserAccess (SystemCode, UserCode, Company, PlantCode, Code, Apprv, Req)
    SELECT O.SystemCode, :'sysmgr', W.CompanyCode, W.WarehouseCode, C.Code, 'Y', ''
      FROM MenuOptions O
      JOIN (SELECT SystemCode, Code, Code AS Base FROM MenuOptions UNION SELECT SystemCode, Code || Opt, Code FROM MenuOptionsScreen) C
        ON C.SystemCode = O.SystemCode AND C.Base = O.Code
      JOIN (VALUES ('C01', 'P01'), ('C01', 'P02'), ('C02', 'P03')) W (CompanyCode, WarehouseCode) ON O.AccessBy = 'P'
    UNION ALL
    SELECT O.SystemCode, :'sysmgr', W.CompanyCode, W.CompanyCode, C.Code, 'Y', ''
      FROM MenuOptions O
      JOIN (SELECT SystemCode, Code, Code AS Base FROM MenuOptions UNION SELECT SystemCode, Code || Opt, Code FROM MenuOptionsScreen) C
        ON C.SystemCode = O.SystemCode AND C.Base = O.Code
      JOIN (VALUES ('C01'), ('C02')) W (CompanyCode) ON O.AccessBy = 'C';

-- An ordinary user: Users (view only) in company C01 and Document Types in plant P01; a generic user: Document Types.
INSERT INTO UserAccess (SystemCode, UserCode, Company, PlantCode, Code, Apprv, Req) VALUES
    ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'SEC01', 'Y', ''),
    ('FALCOERP', 'JPEREZ', 'C01', 'C01', 'SEC015', 'Y', ''),
    ('FALCOERP', 'JPEREZ', 'C01', 'P01', 'CAT01', 'Y', ''),
    ('FALCOERP', 'PISO1', 'C01', 'P01', 'CAT01', 'Y', '');

SET search_path = tms, public;

INSERT INTO Empleado VALUES
    ('C01', 1001, 'ADMINISTRADOR DEL SISTEMA', '10', 'SISTEMAS', :'sysmgr', ''),
    ('C01', 1002, 'JUAN PEREZ', '20', 'PRODUCCION', 'JPEREZ', 'jperez@falco.example'),
    ('C01', 1003, 'MARIA LOPEZ', '20', 'PRODUCCION', '', 'mlopez@falco.example'),
    ('C01', 1004, 'PEDRO RUIZ', '20', 'PRODUCCION', '', ''),
    ('C01', 1005, 'LUIS NUEVO', '20', 'PRODUCCION', '', '');

INSERT INTO EmpLocks (CveCia, Emp, Pwd, BlkPwd) VALUES
    ('C01', 1001, '1234', 'N'), ('C01', 1002, '2468', 'N'), ('C01', 1003, '4321', 'N'), ('C01', 1004, '5555', 'Y'), ('C01', 1005, '9999', 'N');

SET search_path = falcoerp, public;

INSERT INTO Config VALUES ('FALCODB', 'MINONO'), ('FALCOERPDB', 'FALCOERP'), ('FSMDB', 'FSM'), ('HRMDB', 'TMS'), ('ATTENDDB', 'ATTEND');

INSERT INTO Country VALUES ('MX', 'MEXICO'), ('US', 'UNITED STATES'), ('CN', 'CHINA');

INSERT INTO Company VALUES
    ('C01', 'Compania Uno', 'MX', 'Y', 'Y', 'MXN'),
    ('C02', 'Company Two', 'US', 'Y', 'N', 'USD'),
    ('C03', 'Old Company', 'MX', 'N', 'N', 'MXN');

INSERT INTO Warehouse VALUES
    ('P01', 'Planta Norte', 'Y', 'C01', 'N', 'N', 'Y'),
    ('P02', 'Planta Sur', 'Y', 'C01', 'N', 'N', 'Y'),
    ('P03', 'Plant East', 'Y', 'C02', 'N', 'N', 'Y'),
    ('P09', 'Planta Cerrada', 'Y', 'C01', 'N', 'N', 'N'),
    ('W01', 'Almacen Central', 'N', 'C01', 'Y', 'N', 'Y');

INSERT INTO Department VALUES ('C01', 10, 'SISTEMAS'), ('C01', 20, 'PRODUCCION'), ('C02', 10, 'IT');

INSERT INTO MenuOptions VALUES
    ('FALCOERP', 'SEC01', 'MINONO.Shared', 'frmUsers', '', ''),
    ('FALCOERP', 'SEC02', 'MINONO.Shared', 'frmRoles', '', ''),
    ('FALCOERP', 'CAT01', 'MINONO.Shared', 'frmDocumentTypes', '', ''),
    ('FALCOERP', 'CAT02', 'MINONO.Shared.Forms', 'frmCustomerDetails', 'CUS001', 'LOCAL'),
    ('FALCOERP', 'INV01', 'MINONO.Shared', 'frmStockCount', '', ''),
    ('FALCOERP', 'INV02', 'MINONO.Shared', 'frmStockReport', '', ''),
    ('FSM', 'FSM01', 'MINONO.Shared', 'frmUsers', '', ''),
    ('FSM', 'FSM02', 'MINONO.Shared', 'frmRoles', '', ''),
    ('FSM', 'FSM03', 'MINONO.Shared', 'frmDocumentTypes', '', '');

INSERT INTO Supervisor VALUES ('C01', 'P01', 1003, 'PISO1'), ('C01', 'P01', 1004, 'PISO1'), ('C01', 'P01', 1005, 'PISO1');

-- Part 2: document types, locks, contacts, catalogs.
INSERT INTO Modules VALUES ('PUR', 'Purchasing', :'sysmgr', localtimestamp), ('SAL', 'Sales', :'sysmgr', localtimestamp);
INSERT INTO ModuleDocs VALUES ('PUR', 'PO', 'Purchase Order', 'SRCPO', 'PO'), ('PUR', 'INV', 'Vendor Invoice', 'SRCINV', 'INV');
-- Their routes at the three sites, as the screen writes them for a line it adds.
INSERT INTO FileSystemRoutes
    SELECT D.ModuleId, D.IdType, S.Site, D.DocDesc, 's:\ERPFiles\pdf\' || D.ModuleId || '\' || D.IdType,
           '\\files-' || S.Host || '.example\OFDIR\ERPFiles\pdf\' || D.ModuleId || '\' || D.IdType
      FROM ModuleDocs D, (VALUES ('MX1', 'mx'), ('CN1', 'cn'), ('IN1', 'in')) S (Site, Host);

INSERT INTO TableRelations VALUES ('TradeOrdDet', 'TradeOrd', 'TradeOrd', 'N', 'Trade Order');
INSERT INTO TradeOrd VALUES ('TO-0001', 'First trade order', (now() AT TIME ZONE 'utc')::timestamp - interval '1 day');
INSERT INTO TradeOrdDet VALUES ('TO-0001', 1, 'ITEM-01', (now() AT TIME ZONE 'utc')::timestamp - interval '1 day');
INSERT INTO UTCDates VALUES ('MX1', 'TradeOrd', 'TO-0001', (now() AT TIME ZONE 'utc')::timestamp - interval '1 day');

INSERT INTO FolioReceiving VALUES ('R00001', 'V001', 'P01', localtimestamp), ('R00002', 'V002', 'P02', localtimestamp);

INSERT INTO CustomerStatus VALUES ('A', 'ACTIVE'), ('S', 'SUSPENDED');
INSERT INTO Industry VALUES ('AUT', 'AUTOMOTIVE'), ('ELE', 'ELECTRONICS');
INSERT INTO Customer VALUES ('CUS001', 'Autopartes del Norte', 'AUT', 'A', 'JPEREZ'), ('CUS002', 'Electronica Sur', 'ELE', 'S', '');
INSERT INTO CustomerBillTo VALUES
    ('CUS001', 'B1', 'Main office', 'Av. Industrial 100', 'Parque Norte', 'Monterrey', 'Nuevo Leon', '64000', 'MX', '81-5555-0100', '81-5555-0101', 'ANO010101AB1'),
    ('CUS002', 'B1', 'Main office', '200 South Road', '', 'Austin', 'TX', '73301', 'US', '512-555-0200', '', 'US-200');
INSERT INTO CustomerContacts VALUES ('CUS001', 'Laura Gomez', 'lgomez@autopartes.example', 'PURCHASING'), ('CUS001', 'Sin Correo', NULL, 'SALES');

INSERT INTO POVendor VALUES ('V001', 'Aceros Unidos', 'MX'), ('V002', 'Global Plastics', 'US');
INSERT INTO POVendorContacts VALUES ('V001', 'Carlos Diaz', 'cdiaz@aceros.example', 'SALES');
INSERT INTO VendorImpLoc VALUES ('V001', 'P01', 'RM'), ('V002', 'P03', 'SUB');

INSERT INTO Users VALUES (:'sysmgr', 'System Manager', 'root@falco.example', 'Y', 'Y'), ('JPEREZ', 'Juan Perez', 'jperez@falco.example', 'Y', 'N');

INSERT INTO WeekSetup VALUES ('2026-50', '2026-12-07', '2026-12-13'), ('2026-51', '2026-12-14', '2026-12-20');
INSERT INTO PeriodCodes VALUES ('C01', '2026-12', '2026-12-01', '2026-12-31'), ('C01', '2027-01', '2027-01-01', '2027-01-31');
INSERT INTO Commodity VALUES ('  STL ', 'Steel'), ('PLS', 'Plastics');
INSERT INTO IncoTerms VALUES ('EXW', 'Ex Works'), ('FOB', 'Free On Board');
INSERT INTO CostCenter VALUES ('CC100', 'Stamping'), ('CC110', 'Stamping line 1');
INSERT INTO CostCenterDetails VALUES ('P01', 'CC100', 'CC100', 'A', 'M'), ('P01', 'CC110', 'CC100', 'A', 'M');
INSERT INTO CustomClass VALUES ('P01', 'IMP01', 'Temporary import', 'T'), ('P01', 'LOC01', 'Local', 'L'), ('P01', 'DEF01', 'Definitive import', 'I');
INSERT INTO SAT_Paises VALUES ('MEX', 'Mexico'), ('USA', 'Estados Unidos');
INSERT INTO SAT_Estados VALUES ('MEX', 'JAL', 'Jalisco'), ('MEX', 'NLE', 'Nuevo Leon'), ('USA', 'TX', 'Texas');
INSERT INTO SAT_Monedas VALUES ('MXN', 'Peso Mexicano'), ('USD', 'Dolar americano');
INSERT INTO SAT_UnidadesMedida VALUES ('1', 'Kilo'), ('6', 'Pieza');

SET search_path = minono, public;
INSERT INTO TablePrefix VALUES ('TradeOrd', 'FALCOERP', 'Trade Order');
INSERT INTO UserFolder VALUES (:'sysmgr', 'V:', '/tmp', '/');

SET search_path = fsm, public;
INSERT INTO UserVendor VALUES (:'sysmgr', 'V001');
INSERT INTO SourceLog (SourceLogNo, Item, SLType, SLDate, PlantCode, VendorCode, VendorType, SC, SalesType, CurrencyCode, UnitCost, FixMetal,
                       MetalCode, MetalPrice, POPrice, TotalToolUP, ToolSource, StatusDisplay, ImpDuty, ExpDuty, QtyLimit, QtyLimitBO, Qty,
                       Weeks, FLT, TLT, BoxQty, Status, ManualChange, Rev)
VALUES (1, 'ITEM-01', 'RM SL', '2026-11-01', 'P01', 'V001', 'RM', 'SC1', 'LOC', 'MXN', 12.5, 'Y', 'CU', 8.25, 13.1, 0, 'A', 'I', 5, 0, 1000, 0, 500, 4, 2, 3, 50, 'A', 'N', 1),
       (2, 'ITEM-01', 'RM SL', '2026-11-15', 'P02', 'V002', 'RM', 'SC2', 'EXP', 'USD', 1.75, 'N', '-', 0, 1.8, 0.1, 'B', '', 0, 0, 0, 0, 200, 2, 1, 2, 20, 'P', 'Y', 0);

INSERT INTO FPNStructure VALUES
    ('P01', 'FPN-100', '', 1, 0, 'P', 'FPN-100', 'Brake assembly', 'A'),
    ('P01', 'FPN-100', 'SC1', 2, 1, 'F', 'PART-10', 'Brake pad', 'A'),
    ('P01', 'FPN-100', 'SC1', 3, 2, 'A', 'PART-10/1', 'Pad stamping', 'P'),
    ('P01', 'FPN-100', 'SC2', 4, 1, 'F', 'PART-20', 'Caliper', 'R');

SET search_path = attend, public;
INSERT INTO Workhour VALUES ('T1', 'Morning', '06:00', '14:00'), ('T2', 'Evening', '14:00', '22:00');
