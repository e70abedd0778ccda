-- FALCOERP (also the Current catalog): document types and their routes, record locks and replication
-- dates, contacts, users by role, and the catalogs behind the lookups.
SET search_path = falcoerp, public;

-- Document types: a module header and its document lines (ModuleDocs for FALCOERP, ModuleDoctos for FSM).
CREATE TABLE Modules (IdModule citext PRIMARY KEY, Description citext, ModifiedBy citext, ModifiedDate timestamp);

CREATE TABLE ModuleDocs (ModuleId citext, DocType citext, DocDesc citext, IdSource citext, IdType citext, PRIMARY KEY (ModuleId, DocType));

CREATE TABLE ModuleDoctos (IdModule citext, IdDocType citext, Description citext, IdSource citext, IdType citext, PRIMARY KEY (IdModule, IdDocType));

-- Where each site keeps the documents of a module and type.
CREATE TABLE FileSystemRoutes (
    IdModule citext, IdType citext, SystemCode citext, Description citext, RutLAN citext, RutFTP citext,
    PRIMARY KEY (IdModule, IdType, SystemCode));

CREATE FUNCTION DocumentTypes_Search(vchSearchType citext, vchCode citext DEFAULT '', vchDescription citext DEFAULT '')
RETURNS TABLE (IdModule citext, Description citext) LANGUAGE sql STABLE AS $$
    SELECT M.IdModule, M.Description FROM falcoerp.Modules M
     WHERE CASE WHEN vchSearchType IN ('Search', 'F2', 'FillCombo', 'Report')
                THEN M.IdModule LIKE COALESCE(vchCode, '') || '%' AND M.Description LIKE '%' || COALESCE(vchDescription, '') || '%'
                ELSE M.IdModule = vchCode END
     ORDER BY M.IdModule
$$;

CREATE FUNCTION DocumentTypes_Get(vchSearchType citext, vchCode citext) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    header refcursor;
    lines refcursor;
BEGIN
    OPEN header FOR SELECT M.IdModule, M.Description, M.ModifiedBy, M.ModifiedDate FROM falcoerp.Modules M WHERE M.IdModule = vchCode;
    RETURN NEXT header;
    OPEN lines FOR
        SELECT D.ModuleId AS IdModule, D.DocType AS IdDocType, D.DocDesc AS Description, D.IdSource, D.IdType, D.DocType AS PrevIdDocType
          FROM falcoerp.ModuleDocs D WHERE D.ModuleId = vchCode
        UNION ALL
        SELECT D.IdModule, D.IdDocType, D.Description, D.IdSource, D.IdType, D.IdDocType
          FROM falcoerp.ModuleDoctos D WHERE D.IdModule = vchCode
        ORDER BY 2;
    RETURN NEXT lines;
END $$;

CREATE FUNCTION DocumentTypes_Save(vchOperation citext, vchCode citext, vchDescription citext, vchModifiedBy citext)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF vchOperation = 'Add' THEN
        INSERT INTO falcoerp.Modules VALUES (vchCode, vchDescription, vchModifiedBy, localtimestamp);
    ELSE
        UPDATE falcoerp.Modules M SET Description = vchDescription, ModifiedBy = vchModifiedBy, ModifiedDate = localtimestamp
         WHERE M.IdModule = vchCode;
    END IF;
END $$;

CREATE FUNCTION FileSystemRoutes_Search(vchSearchType citext, vchModule citext, vchType citext, vchSystemCode citext DEFAULT '')
RETURNS TABLE (IdModule citext, IdType citext, SystemCode citext, Description citext, RutLAN citext, RutFTP citext)
LANGUAGE sql STABLE AS $$
    SELECT R.* FROM falcoerp.FileSystemRoutes R
     WHERE R.IdModule = vchModule AND R.IdType = vchType AND (vchSystemCode = '' OR R.SystemCode = vchSystemCode)
$$;

CREATE FUNCTION FileSystemRoutes_Save(vchOperation citext, vchModule citext, vchType citext, vchSystemCode citext DEFAULT '',
                                      vchDescription citext DEFAULT '', vchRUTLAN citext DEFAULT '', vchRUTFTP citext DEFAULT '')
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF vchOperation = 'Add' THEN
        INSERT INTO falcoerp.FileSystemRoutes VALUES (vchModule, vchType, vchSystemCode, vchDescription, vchRUTLAN, vchRUTFTP)
        ON CONFLICT (IdModule, IdType, SystemCode) DO UPDATE SET Description = EXCLUDED.Description, RutLAN = EXCLUDED.RutLAN, RutFTP = EXCLUDED.RutFTP;
    ELSIF vchOperation = 'Delete' THEN
        DELETE FROM falcoerp.FileSystemRoutes R WHERE R.IdModule = vchModule AND R.IdType = vchType;
    END IF;
END $$;

-- Record locks of the three sites, and the time a lock has been held as "hours:minutes".
CREATE TABLE TableLocksMX1 (
    tableName citext, fieldIdName citext, fieldIdValue citext, idIsComp citext, userLock citext, nodeLock citext,
    dateLock timestamp DEFAULT (now() AT TIME ZONE 'utc'), module citext, TypeId citext, Deleted citext,
    PRIMARY KEY (tableName, fieldIdValue, userLock, nodeLock));
CREATE TABLE TableLocksCN1 (LIKE TableLocksMX1 INCLUDING ALL);
CREATE TABLE TableLocksIN1 (LIKE TableLocksMX1 INCLUDING ALL);

CREATE VIEW TableLocks_View AS
    SELECT 'MX1'::citext AS Location, * FROM TableLocksMX1
    UNION SELECT 'CN1', * FROM TableLocksCN1
    UNION SELECT 'IN1', * FROM TableLocksIN1;

CREATE FUNCTION fn_ElapsedTime(p_from timestamp, p_to timestamp) RETURNS citext LANGUAGE sql IMMUTABLE AS $$
    SELECT (floor(extract(epoch FROM p_to - p_from) / 3600))::bigint || ':' || (floor(extract(epoch FROM p_to - p_from) / 60))::bigint % 60
$$;

-- Replication: the last change of each record at each site, the parent records of related tables,
-- and a header table that keeps its change date.
CREATE TABLE UTCDates (CVEPLA citext, TableName citext, fieldIdValue citext, UTCDate timestamp, PRIMARY KEY (TableName, fieldIdValue, CVEPLA));

CREATE VIEW UTCDates_View AS SELECT CVEPLA, TableName, fieldIdValue, UTCDate FROM UTCDates;

CREATE TABLE TableRelations (RelatedTable citext PRIMARY KEY, ParentTable citext, FieldRelated citext, IsComposite citext, Header citext);

CREATE TABLE TradeOrd (TradeOrd citext PRIMARY KEY, Description citext, UTCDate timestamp);

CREATE TABLE TradeOrdDet (TradeOrd citext, Line integer, Item citext, UTCDate timestamp, PRIMARY KEY (TradeOrd, Line));

-- Receiving folios.
CREATE TABLE FolioReceiving (Folio citext PRIMARY KEY, Vendor citext, Plant citext, ReceivingDate timestamp);

CREATE FUNCTION FolioReceiving_Search(vchSearchType citext DEFAULT 'Details', vchCode citext DEFAULT '')
RETURNS TABLE (Folio citext, Vendor citext, Plant citext, ReceivingDate timestamp) LANGUAGE sql STABLE AS $$
    SELECT F.* FROM falcoerp.FolioReceiving F
     WHERE CASE WHEN vchSearchType IN ('F2', 'Search', 'FillCombo', 'Report') THEN F.Folio LIKE vchCode || '%' ELSE F.Folio = vchCode END
     ORDER BY F.Folio
$$;

-- Mail contacts of customers and vendors.
CREATE TABLE CustomerContacts (CustomerCode citext, Name citext, Email citext, Department citext, PRIMARY KEY (CustomerCode, Name));

CREATE TABLE POVendorContacts (VendorCode citext, Name citext, Email citext, DeptCode citext, PRIMARY KEY (VendorCode, Name));

-- The users of this system with a flag column per role.
CREATE TABLE Users (UserCode citext PRIMARY KEY, UserName citext, Email citext, Buyer citext, Approver citext);

-- Catalogs.
CREATE TABLE WeekSetup (WeekCode citext PRIMARY KEY, StartDate timestamp, EndDate timestamp);

CREATE TABLE PeriodCodes (CompanyCode citext, PeriodCode citext, StartDate timestamp, EndDate timestamp, PRIMARY KEY (CompanyCode, PeriodCode));

CREATE TABLE Commodity (CommodityCode citext PRIMARY KEY, Description citext);

CREATE TABLE VendorImpLoc (Vendor citext, Plant citext, Category citext, PRIMARY KEY (Vendor, Plant));

CREATE TABLE IncoTerms (IncoTermsCode citext PRIMARY KEY, Description citext);

CREATE TABLE CostCenter (CostCenterCode citext PRIMARY KEY, Description citext);

CREATE TABLE CostCenterDetails (PlantCode citext, CostCenterCode citext, MainCC citext, Status citext, Type citext, PRIMARY KEY (PlantCode, CostCenterCode));

CREATE TABLE CustomerBillTo (
    CustomerCode citext, BillCode citext, BillToAddress citext, Address1 citext, Address2 citext, Address3 citext,
    Address4 citext, Address5 citext, CountryCode citext, Telephone1 citext, Fax citext, TaxID citext,
    PRIMARY KEY (CustomerCode, BillCode));

CREATE TABLE CustomClass (PlantCode citext, CustomClassCode citext, Description citext, ImportType citext, PRIMARY KEY (PlantCode, CustomClassCode));

CREATE FUNCTION GetCustomClass(vchType citext, vchPlant citext DEFAULT '', vchSearchText citext DEFAULT '')
RETURNS TABLE (Code citext, Description citext, ImportType citext, PlantCode citext) LANGUAGE sql STABLE AS $$
    SELECT C.CustomClassCode, C.Description, C.ImportType, C.PlantCode FROM falcoerp.CustomClass C
     WHERE (vchPlant = '' OR C.PlantCode = vchPlant)
       AND CASE WHEN vchType IN ('F2Ext', 'Search', 'FillCombo', 'Report') THEN C.CustomClassCode LIKE vchSearchText || '%'
                ELSE C.CustomClassCode = vchSearchText END
     ORDER BY C.CustomClassCode
$$;

CREATE TABLE SAT_Paises (c_Pais citext PRIMARY KEY, Description citext);

CREATE TABLE SAT_Estados (c_Pais citext, c_Estado citext, Description citext, PRIMARY KEY (c_Pais, c_Estado));

CREATE TABLE SAT_Monedas (c_Moneda citext PRIMARY KEY, Description citext);

CREATE TABLE SAT_UnidadesMedida (c_UnidadMedidaAduana citext PRIMARY KEY, Description citext);
