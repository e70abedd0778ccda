-- FALCOERP: companies, plants and warehouses, departments, the screens behind the menu options, and the
-- objects of the program's own (Current) catalog.
CREATE SCHEMA falcoerp;
SET search_path = falcoerp, public;

CREATE TABLE Config (CvePar citext PRIMARY KEY, ValPar citext);

CREATE TABLE Country (CountryCode citext PRIMARY KEY, Name citext);

CREATE TABLE Company (
    CompanyCode citext PRIMARY KEY, Name citext, CountryCode citext, IsActive citext, IsShownFSM citext, CurrencyCode citext);

CREATE TABLE Warehouse (
    WarehouseCode citext PRIMARY KEY, Name citext, IsPlant citext, CompanyCode citext, IsMinonoWhs citext, IsOSP citext, IsActive citext);

CREATE TABLE Department (CompanyCode citext, DeptCode integer, Description citext, PRIMARY KEY (CompanyCode, DeptCode));

CREATE TABLE MenuOptions (
    SystemCode citext, Code citext, FormNamespace citext, FormName citext, Param citext, Location citext, PRIMARY KEY (SystemCode, Code));

CREATE TABLE Supervisor (CveCia citext, PlantCode citext, SupervisorCode integer, UserCode citext, PRIMARY KEY (CveCia, PlantCode, SupervisorCode));

CREATE TABLE UserCustomers (UserCode citext, Company citext, CustList citext, AllCust citext, PRIMARY KEY (UserCode, Company));

CREATE TABLE AccountMgr (UserCode citext PRIMARY KEY);

CREATE TABLE GroupUser (GroupCode citext, Users citext, PRIMARY KEY (GroupCode, Users));

CREATE TABLE AccountsUsers (UserCode citext PRIMARY KEY);

CREATE TABLE CustomerStatus (CustomerStatusCode citext PRIMARY KEY, Description citext);

CREATE TABLE Industry (IndustryCode citext PRIMARY KEY, Description citext);

CREATE TABLE Customer (CustomerCode citext PRIMARY KEY, Name citext, IndustryCode citext, Status citext, ARContact citext);

CREATE VIEW vw_TMS_Emp AS SELECT * FROM tms.vw_TMS_Emp;

CREATE VIEW UserRoles AS SELECT * FROM minono.UserRoles;

CREATE VIEW RoleAccess AS SELECT * FROM minono.RoleAccess;

-- The users with their role list, for the user report.
CREATE VIEW username AS
    SELECT U.UserCode, U.UserName, U.Company, U.Location, U.SystemCode,
           (SELECT string_agg(DISTINCT R.RoleCode, ',') FROM minono.UserRoles R WHERE R.SystemCode = U.SystemCode AND R.UserCode = U.UserCode) AS RoleList
      FROM minono.UserName U;

CREATE FUNCTION GETUSERPLANTS(p_system citext, p_user citext) RETURNS TABLE (Plant citext)
LANGUAGE sql STABLE AS 'SELECT G.Plant FROM minono.GetUserPlants(p_system, p_user) G';

CREATE TABLE POVendor (VendorCode citext PRIMARY KEY, Name citext, Country citext);
