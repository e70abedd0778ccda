-- MINONO: systems, users, menus, roles and access.
CREATE SCHEMA minono;
SET search_path = minono, public;

CREATE TABLE System (SystemCode citext PRIMARY KEY, AccessByPlant citext, MDIcaption citext);

CREATE TABLE CONFIG (IdParam citext PRIMARY KEY, ValueParam citext);

CREATE TABLE UserName (
    SystemCode citext, UserCode citext, UserName citext, Company citext, Location citext,
    LastModifiedDate timestamp, LastModifiedUser citext, DeptCode integer, UserType citext, Emp integer,
    SubType citext, EmailDomain citext, ReplicationStatus citext, IsReportTo citext,
    IsDE citext, IsPE citext, IsME citext, Email citext,
    PRIMARY KEY (SystemCode, UserCode));

CREATE TABLE UserDefaults (
    SystemCode citext, UserCode citext, CompanyCode_Def citext, PlantCode_Def citext, Module_Def citext,
    Language_Def citext, MDBDirectory citext, MDBFile citext, PRIMARY KEY (SystemCode, UserCode));

CREATE TABLE Module (SystemCode citext, Module citext, Seq integer, Descr citext, MenuText citext, PRIMARY KEY (SystemCode, Module));

CREATE TABLE MenuOptions (
    SystemCode citext, Code citext, Module citext, Menu citext, SeqMenu integer, Seq integer, Tab integer,
    Descr citext, Hide citext, AccessBy citext, FormName citext, ReqEmpID citext DEFAULT 'N', PRIMARY KEY (SystemCode, Code));

CREATE TABLE MenuOptionsScreen (SystemCode citext, Code citext, Opt citext, Descr citext, Hide citext, Seq integer, PRIMARY KEY (SystemCode, Code, Opt));

CREATE TABLE AutPlantsLocation (AutPlant citext, Location citext, AutType citext, PRIMARY KEY (AutPlant, Location, AutType));

CREATE TABLE SystemCompany (SystemCode citext, CompanyCode citext, AllowSelect citext, PRIMARY KEY (SystemCode, CompanyCode));

CREATE TABLE EmailConfig (IdType citext, Company citext, Domain citext, Email citext, UserCode citext, Pass citext, PRIMARY KEY (IdType, Company));

CREATE TABLE UserFolder (UserName citext PRIMARY KEY, CitrixDrive citext, LocalDrive citext, DefaultFolder citext);

CREATE TABLE UserCookies (ComputerName citext, CookieName citext, CookieValue citext, PRIMARY KEY (ComputerName, CookieName));

CREATE TABLE TablePrefix (TableName citext, SystemCode citext, Prefix citext, PRIMARY KEY (TableName, SystemCode));

CREATE TABLE Roles (SystemCode citext, RoleCode citext, RoleName citext, RoleType citext, AccessBy citext, IsNothing citext, PRIMARY KEY (SystemCode, RoleCode));

CREATE TABLE RoleAccess (SystemCode citext, RoleCode citext, Code citext, PRIMARY KEY (SystemCode, RoleCode, Code));

CREATE TABLE UserAccess (
    SystemCode citext, UserCode citext, Company citext, PlantCode citext, Code citext,
    Apprv citext, Req citext, Expire timestamp, PRIMARY KEY (SystemCode, UserCode, Company, PlantCode, Code));

CREATE TABLE UserRoles (
    SystemCode citext, UserCode citext, Company citext, PlantCode citext, RoleCode citext,
    Apprv citext, Req citext, Expire timestamp, PRIMARY KEY (SystemCode, UserCode, Company, PlantCode, RoleCode));

-- What a user holds now: direct access and access through roles, not pending requests, not expired.
CREATE VIEW UserGrants AS
    SELECT A.SystemCode, A.UserCode, A.Company, A.PlantCode, A.Code FROM UserAccess A
     WHERE COALESCE(A.Req, '') <> '+' AND (A.Expire IS NULL OR A.Expire >= localtimestamp)
    UNION
    SELECT U.SystemCode, U.UserCode, U.Company, U.PlantCode, R.Code FROM UserRoles U
      JOIN RoleAccess R ON R.SystemCode = U.SystemCode AND R.RoleCode = U.RoleCode
     WHERE COALESCE(U.Req, '') <> '+' AND (U.Expire IS NULL OR U.Expire >= localtimestamp);

-- Companies the user may work in.
CREATE FUNCTION GetUserCompanys(p_system citext, p_user citext) RETURNS TABLE (Company citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.Company FROM minono.UserGrants G WHERE G.SystemCode = p_system AND G.UserCode = p_user
$$;

-- Plants the user may work in.
CREATE FUNCTION GetUserPlants(p_system citext, p_user citext) RETURNS TABLE (Plant citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.PlantCode FROM minono.UserGrants G WHERE G.SystemCode = p_system AND G.UserCode = p_user AND G.PlantCode <> G.Company
$$;

-- Companies where the user may open the form.
CREATE FUNCTION GetCompanyList(p_system citext, p_user citext, p_form citext) RETURNS TABLE (Company citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.Company FROM minono.UserGrants G
      JOIN minono.MenuOptions O ON O.SystemCode = G.SystemCode AND O.Code = G.Code
     WHERE G.SystemCode = p_system AND G.UserCode = p_user AND O.FormName = p_form
$$;

-- Company and plant pairs where the user may open the form.
CREATE FUNCTION GetCompPlantList(p_system citext, p_user citext, p_form citext) RETURNS TABLE (Company citext, PlantCode citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.Company, G.PlantCode FROM minono.UserGrants G
      JOIN minono.MenuOptions O ON O.SystemCode = G.SystemCode AND O.Code = G.Code
     WHERE G.SystemCode = p_system AND G.UserCode = p_user AND O.FormName = p_form
$$;

-- Plants (or companies, for grants by company) where the user holds a screen option of the form.
CREATE FUNCTION GetPlantListOpt(p_system citext, p_user citext, p_form citext, p_opt citext) RETURNS TABLE (Company citext, PlantCode citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.Company, G.PlantCode FROM minono.UserGrants G
      JOIN minono.MenuOptions O ON O.SystemCode = G.SystemCode AND G.Code = O.Code || p_opt
     WHERE G.SystemCode = p_system AND G.UserCode = p_user AND O.FormName = p_form
$$;

-- Companies where the user holds a screen option of the form.
CREATE FUNCTION GetCompanyListOpt(p_system citext, p_user citext, p_form citext, p_opt integer) RETURNS TABLE (Company citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT L.Company FROM minono.GetPlantListOpt(p_system, p_user, p_form, p_opt::citext) L
$$;

-- Users holding a screen option of the form, optionally in one company or plant.
CREATE FUNCTION GetUserListOpt(p_system citext, p_form citext, p_opt citext, p_place citext) RETURNS TABLE (UserCode citext, UserName citext, Company citext, PlantCode citext)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT G.UserCode, U.UserName, G.Company, G.PlantCode FROM minono.UserGrants G
      JOIN minono.MenuOptions O ON O.SystemCode = G.SystemCode AND G.Code = O.Code || p_opt
      JOIN minono.UserName U ON U.SystemCode = G.SystemCode AND U.UserCode = G.UserCode
     WHERE G.SystemCode = p_system AND O.FormName = p_form AND (p_place = '' OR p_place IN (G.Company, G.PlantCode))
$$;

CREATE VIEW vw_TMS_Emp AS SELECT * FROM tms.vw_TMS_Emp;

-- The option menus of one module (first set) and which modules hold an enabled option (second set,
-- one row per Module row, in Seq order) for the user in that company and plant.
CREATE FUNCTION GetUserModules(vchCompanyCode citext, vchPlantCode citext, vchUserCode citext, vchModule citext, SystemCode citext)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    menus refcursor;
    modules refcursor;
    syscode citext := (SELECT ValueParam FROM minono.CONFIG WHERE IdParam = 'SYSCODE');
BEGIN
    CREATE TEMP TABLE IF NOT EXISTS tmp_enabled (Code citext) ON COMMIT DROP;
    DELETE FROM tmp_enabled;
    INSERT INTO tmp_enabled
        SELECT DISTINCT G.Code FROM minono.UserGrants G
         WHERE G.SystemCode = GetUserModules.SystemCode AND G.UserCode = vchUserCode
           AND (G.PlantCode = vchPlantCode OR (G.Company = vchCompanyCode AND G.PlantCode = vchCompanyCode) OR G.PlantCode = syscode);
    OPEN menus FOR
        SELECT O.Menu, O.Descr, O.Code, O.Tab::text AS Tab, COALESCE(O.Hide, 'N') AS Hide,
               CASE WHEN E.Code IS NULL THEN 'N' ELSE 'Y' END AS Enabled
          FROM minono.MenuOptions O LEFT JOIN tmp_enabled E ON E.Code = O.Code
         WHERE O.SystemCode = GetUserModules.SystemCode AND O.Module = vchModule
         ORDER BY O.SeqMenu, O.Seq;
    RETURN NEXT menus;
    OPEN modules FOR
        SELECT M.Module, CASE WHEN EXISTS (SELECT 1 FROM minono.MenuOptions O JOIN tmp_enabled E ON E.Code = O.Code
                                           WHERE O.SystemCode = M.SystemCode AND O.Module = M.Module) THEN 'Y' ELSE 'N' END AS Enabled
          FROM minono.Module M WHERE M.SystemCode = GetUserModules.SystemCode ORDER BY M.Seq;
    RETURN NEXT modules;
END $$;
