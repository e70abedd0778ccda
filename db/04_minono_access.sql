-- MINONO: the procedures of the Users and Roles screens.
SET search_path = minono, public;

-- The option tree of a system for one kind of access (C company, P plant, S system): a header row per
-- module and per menu (not selectable), a row per option (its own Parent) and a row per screen option.
CREATE FUNCTION OptionTree(p_system citext, p_accessby citext)
RETURNS TABLE (Parent3 citext, Parent2 citext, Parent citext, Code citext, Hide citext, Descr citext, AllowSel boolean, ID integer)
LANGUAGE sql STABLE AS $$
    SELECT T.Parent3, T.Parent2, T.Parent, T.Code, T.Hide, T.Descr, T.AllowSel,
           (row_number() OVER (ORDER BY T.ModSeq, T.SeqMenu, T.Seq, T.Lvl, T.OptSeq))::integer
      FROM (SELECT M.Module AS Parent3, ''::citext AS Parent2, ''::citext AS Parent, M.Module AS Code, 'N'::citext AS Hide,
                   M.Descr, false AS AllowSel, M.Seq AS ModSeq, -1 AS SeqMenu, -1 AS Seq, 0 AS Lvl, 0 AS OptSeq
              FROM minono.Module M
             WHERE M.SystemCode = p_system AND EXISTS (SELECT 1 FROM minono.MenuOptions O WHERE O.SystemCode = M.SystemCode AND O.Module = M.Module AND O.AccessBy = p_accessby)
            UNION ALL
            SELECT O.Module, O.Menu, '', '', 'N', replace(O.Menu, '&', ''), false, M.Seq, min(O.SeqMenu), -1, 0, 0
              FROM minono.MenuOptions O JOIN minono.Module M ON M.SystemCode = O.SystemCode AND M.Module = O.Module
             WHERE O.SystemCode = p_system AND O.AccessBy = p_accessby
             GROUP BY O.Module, O.Menu, M.Seq
            UNION ALL
            SELECT O.Module, O.Menu, O.Code, O.Code, COALESCE(O.Hide, 'N'), replace(O.Descr, '&', ''), true, M.Seq, O.SeqMenu, O.Seq, 1, 0
              FROM minono.MenuOptions O JOIN minono.Module M ON M.SystemCode = O.SystemCode AND M.Module = O.Module
             WHERE O.SystemCode = p_system AND O.AccessBy = p_accessby
            UNION ALL
            SELECT O.Module, O.Menu, O.Code, O.Code || S.Opt, COALESCE(S.Hide, 'N'), '   ' || S.Descr, true, M.Seq, O.SeqMenu, O.Seq, 2, S.Seq
              FROM minono.MenuOptionsScreen S
              JOIN minono.MenuOptions O ON O.SystemCode = S.SystemCode AND O.Code = S.Code
              JOIN minono.Module M ON M.SystemCode = O.SystemCode AND M.Module = O.Module
             WHERE O.SystemCode = p_system AND O.AccessBy = p_accessby) T
$$;

-- The places a user's access is kept by: active plants (P) and companies (C), and the system itself (S).
CREATE FUNCTION AccessPlaces(p_system citext)
RETURNS TABLE (Company citext, PlantCode citext, Name citext, AccessBy citext, Sequence integer)
LANGUAGE sql STABLE AS $$
    SELECT C.CompanyCode, W.WarehouseCode, W.Name, 'P'::citext, (row_number() OVER (ORDER BY C.CompanyCode, W.WarehouseCode))::integer
      FROM minono.SystemCompany C
      JOIN falcoerp.Warehouse W ON W.CompanyCode = C.CompanyCode AND W.IsPlant = 'Y' AND COALESCE(W.IsActive, 'N') = 'Y'
      JOIN minono.AutPlantsLocation A ON A.AutPlant = W.WarehouseCode AND A.AutType = 'PLA'
      JOIN minono.CONFIG L ON L.IdParam = 'LOCATION' AND L.ValueParam = A.Location
      JOIN minono.System S ON S.SystemCode = C.SystemCode AND S.AccessByPlant = 'Y'
     WHERE C.SystemCode = p_system AND EXISTS (SELECT 1 FROM minono.MenuOptions O WHERE O.SystemCode = p_system AND O.AccessBy = 'P')
    UNION ALL
    SELECT C.CompanyCode, C.CompanyCode, COALESCE(F.Name, C.CompanyCode), 'C', (1000 + row_number() OVER (ORDER BY C.CompanyCode))::integer
      FROM minono.SystemCompany C LEFT JOIN falcoerp.Company F ON F.CompanyCode = C.CompanyCode
     WHERE C.SystemCode = p_system AND COALESCE(F.IsActive, 'Y') <> 'N' AND EXISTS (SELECT 1 FROM minono.MenuOptions O WHERE O.SystemCode = p_system AND O.AccessBy = 'C')
    UNION ALL
    SELECT K.ValueParam, K.ValueParam, 'System Level Access', 'S', 9999
      FROM minono.CONFIG K
     WHERE K.IdParam = 'SYSCODE' AND EXISTS (SELECT 1 FROM minono.MenuOptions O WHERE O.SystemCode = p_system AND O.AccessBy = 'S')
$$;

-- A user's access (first set), roles (second set) and companies and plants (third set).
CREATE FUNCTION GetUserAccess(vchUserCode citext, vchCompanyCode citext, bitAddMode boolean, vchModule citext, vchIDX citext,
                              SystemCode citext, AccessByPlant citext)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    access refcursor;
    roles refcursor;
    places refcursor;
    p_sys citext := GetUserAccess.SystemCode;
BEGIN
    CREATE TEMP TABLE IF NOT EXISTS tmp_places (Company citext, PlantCode citext, Name citext, AccessBy citext, Sequence integer, AllowApprove citext) ON COMMIT DROP;
    DELETE FROM tmp_places;
    INSERT INTO tmp_places
        SELECT P.*, CASE WHEN EXISTS (SELECT 1 FROM minono.GetPlantListOpt(p_sys, vchIDX, 'frmUsers', '2') A
                                      WHERE A.PlantCode IN (P.PlantCode, P.Company)) THEN 'Y' ELSE 'N' END
          FROM minono.AccessPlaces(p_sys) P
         WHERE vchCompanyCode = '' OR P.Company = vchCompanyCode;

    CREATE TEMP TABLE IF NOT EXISTS tmp_role_codes (Company citext, PlantCode citext, Code citext) ON COMMIT DROP;
    DELETE FROM tmp_role_codes;
    INSERT INTO tmp_role_codes
        SELECT DISTINCT U.Company, U.PlantCode, R.Code FROM minono.UserRoles U
          JOIN minono.RoleAccess R ON R.SystemCode = U.SystemCode AND R.RoleCode = U.RoleCode
         WHERE U.SystemCode = p_sys AND U.UserCode = vchUserCode AND COALESCE(U.Req, '') <> '-';

    OPEN access FOR
        SELECT P.Company, P.PlantCode, T.Parent3, T.Parent2, T.Parent, T.Code,
               (A.Code IS NOT NULL OR R.Code IS NOT NULL
                OR (NOT T.AllowSel AND EXISTS (SELECT 1 FROM minono.OptionTree(p_sys, P.AccessBy) C
                      LEFT JOIN minono.UserAccess CA ON CA.SystemCode = p_sys AND CA.UserCode = vchUserCode AND CA.Company = P.Company AND CA.PlantCode = P.PlantCode AND CA.Code = C.Code
                      LEFT JOIN tmp_role_codes CR ON CR.Company = P.Company AND CR.PlantCode = P.PlantCode AND CR.Code = C.Code
                     WHERE C.AllowSel AND C.Parent3 = T.Parent3 AND (T.Parent2 = '' OR C.Parent2 = T.Parent2)
                       AND (CA.Code IS NOT NULL OR CR.Code IS NOT NULL)))) AS Selected,
               T.Hide, T.Descr, T.AllowSel, T.ID,
               (CASE WHEN R.Code IS NOT NULL THEN '*' ELSE '' END)::citext AS IsFromRole, ''::citext AS RoleSel,
               lpad(T.ID::text, 6, '0')::citext AS IDE, P.AllowApprove,
               COALESCE(A.Apprv, '') AS Apprv, COALESCE(A.Req, '') AS Req, A.Expire,
               U.LastModifiedUser, U.LastModifiedDate, P.AccessBy, COALESCE(O.ReqEmpID, 'N') AS ReqEmpID
          FROM tmp_places P
          CROSS JOIN LATERAL minono.OptionTree(p_sys, P.AccessBy) T
          LEFT JOIN minono.UserAccess A ON A.SystemCode = p_sys AND A.UserCode = vchUserCode AND A.Company = P.Company AND A.PlantCode = P.PlantCode AND A.Code = T.Code AND T.AllowSel
          LEFT JOIN tmp_role_codes R ON R.Company = P.Company AND R.PlantCode = P.PlantCode AND R.Code = T.Code AND T.AllowSel
          LEFT JOIN minono.UserName U ON U.SystemCode = p_sys AND U.UserCode = vchUserCode
          LEFT JOIN minono.MenuOptions O ON O.SystemCode = p_sys AND O.Code = T.Code
         WHERE vchModule = '' OR T.Parent3 = vchModule
         ORDER BY P.Sequence, T.ID;
    RETURN NEXT access;

    OPEN roles FOR
        SELECT P.Company, P.PlantCode, O.RoleCode AS Code, (UR.RoleCode IS NOT NULL) AS Selected, O.RoleName AS Descr,
               O.RoleCode AS Sort, (CASE WHEN O.RoleType = 'S' THEN 'SYSTEM' ELSE 'USER' END)::citext AS RoleType,
               COALESCE(UR.Apprv, '') AS Apprv, COALESCE(UR.Req, '') AS Req, P.AllowApprove,
               U.LastModifiedUser, U.LastModifiedDate, UR.Expire, P.AccessBy
          FROM tmp_places P
          JOIN minono.Roles O ON O.SystemCode = p_sys AND O.AccessBy = (CASE WHEN P.AccessBy = 'S' THEN 'C' ELSE P.AccessBy END)
          LEFT JOIN minono.UserRoles UR ON UR.SystemCode = p_sys AND UR.UserCode = vchUserCode AND UR.Company = P.Company AND UR.PlantCode = P.PlantCode AND UR.RoleCode = O.RoleCode
          LEFT JOIN minono.UserName U ON U.SystemCode = p_sys AND U.UserCode = vchUserCode
         ORDER BY P.Sequence, O.RoleCode;
    RETURN NEXT roles;

    OPEN places FOR
        SELECT P.Company, P.PlantCode, P.Name,
               (EXISTS (SELECT 1 FROM minono.UserAccess A WHERE A.SystemCode = p_sys AND A.UserCode = vchUserCode AND A.Company = P.Company AND A.PlantCode = P.PlantCode)
                OR EXISTS (SELECT 1 FROM minono.UserRoles R WHERE R.SystemCode = p_sys AND R.UserCode = vchUserCode AND R.Company = P.Company AND R.PlantCode = P.PlantCode)) AS Selected,
               P.Company AS CompanyCode, P.Sequence, P.AccessBy,
               COALESCE((SELECT max(X.Req) FROM (SELECT A.Req FROM minono.UserAccess A WHERE A.SystemCode = p_sys AND A.UserCode = vchUserCode AND A.Company = P.Company AND A.PlantCode = P.PlantCode
                                                 UNION SELECT R.Req FROM minono.UserRoles R WHERE R.SystemCode = p_sys AND R.UserCode = vchUserCode AND R.Company = P.Company AND R.PlantCode = P.PlantCode) X
                          WHERE X.Req IN ('+', '-')), '') AS Req
          FROM tmp_places P
         ORDER BY P.Sequence;
    RETURN NEXT places;
END $$;

-- The option tree of a kind of access with the options that the listed roles grant (codes padded to 8).
CREATE FUNCTION GetRoleAccess(vchRoleList citext DEFAULT '', vchModule citext DEFAULT '', vchAccessBy citext DEFAULT 'P', SystemCode citext DEFAULT '')
RETURNS TABLE (Company citext, Parent3 citext, Parent2 citext, Parent citext, Code citext, Selected boolean, Hide citext, Descr citext, AllowSel boolean, ID integer)
LANGUAGE sql STABLE AS $$
    WITH roles AS (
        SELECT trim(substr(vchRoleList::text, 8 * (n - 1) + 1, 8)) AS RoleCode
          FROM generate_series(1, greatest(1, (length(vchRoleList) + 7) / 8)) n),
    granted AS (
        SELECT DISTINCT A.Code FROM minono.RoleAccess A JOIN roles R ON A.RoleCode = R.RoleCode::citext
         WHERE A.SystemCode = GetRoleAccess.SystemCode)
    SELECT ''::citext, T.Parent3, T.Parent2, T.Parent, T.Code,
           (G.Code IS NOT NULL OR (NOT T.AllowSel AND EXISTS (
                SELECT 1 FROM minono.OptionTree(GetRoleAccess.SystemCode, vchAccessBy) C JOIN granted X ON X.Code = C.Code
                 WHERE C.AllowSel AND C.Parent3 = T.Parent3 AND (T.Parent2 = '' OR C.Parent2 = T.Parent2)))),
           T.Hide, T.Descr, T.AllowSel, T.ID
      FROM minono.OptionTree(GetRoleAccess.SystemCode, CASE WHEN vchAccessBy = 'S' THEN 'S' ELSE vchAccessBy END) T
      LEFT JOIN granted G ON G.Code = T.Code AND T.AllowSel
     WHERE vchModule = '' OR T.Parent3 = vchModule
     ORDER BY T.ID
$$;

-- Adds (A), modifies (M) or deletes (D) a role.
CREATE FUNCTION AddModDelRole(vchOperation citext, vchRoleCode citext, vchRoleName citext, vchAccessBy citext, SystemCode citext)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF vchOperation = 'A' THEN
        INSERT INTO minono.Roles (SystemCode, RoleCode, RoleName, RoleType, AccessBy, IsNothing)
        VALUES (AddModDelRole.SystemCode, vchRoleCode, vchRoleName, 'U', vchAccessBy, 'N');
    ELSIF vchOperation = 'M' THEN
        UPDATE minono.Roles R SET RoleName = vchRoleName, AccessBy = vchAccessBy
         WHERE R.SystemCode = AddModDelRole.SystemCode AND R.RoleCode = vchRoleCode;
    ELSIF vchOperation = 'D' THEN
        DELETE FROM minono.RoleAccess A WHERE A.SystemCode = AddModDelRole.SystemCode AND A.RoleCode = vchRoleCode;
        DELETE FROM minono.Roles R WHERE R.SystemCode = AddModDelRole.SystemCode AND R.RoleCode = vchRoleCode;
    END IF;
END $$;

-- Adds (A), modifies (M) or deletes (D) a user; DE/PE/ME and the e-mail are kept with the user.
CREATE FUNCTION AddModDelUser(vchOperation citext, vchCode citext, vchName citext, vchCompany citext, vchLocation citext,
                              VCHSHOWREPLICATION citext, SystemCode citext, vchLastModifiedUser citext, numDeptCode integer,
                              vchUserType citext, vchEmp citext, vchIsReportTo citext, vchSubType citext,
                              vchIsDE citext DEFAULT 'N', vchIsPE citext DEFAULT 'N', vchIsME citext DEFAULT 'N', vchEmail citext DEFAULT '')
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    v_emp integer := NULLIF(trim(vchEmp), '')::integer;
BEGIN
    IF vchOperation = 'A' THEN
        INSERT INTO minono.UserName (SystemCode, UserCode, UserName, Company, Location, LastModifiedDate, LastModifiedUser, DeptCode,
                                     UserType, Emp, SubType, EmailDomain, ReplicationStatus, IsReportTo, IsDE, IsPE, IsME, Email)
        VALUES (AddModDelUser.SystemCode, vchCode, vchName, vchCompany, vchLocation, localtimestamp, vchLastModifiedUser, numDeptCode,
                vchUserType, v_emp, vchSubType, '', VCHSHOWREPLICATION, vchIsReportTo, vchIsDE, vchIsPE, vchIsME, vchEmail);
    ELSIF vchOperation = 'M' THEN
        UPDATE minono.UserName U SET UserName = vchName, Company = vchCompany, Location = vchLocation, LastModifiedDate = localtimestamp,
               LastModifiedUser = vchLastModifiedUser, DeptCode = numDeptCode, UserType = vchUserType, Emp = v_emp, SubType = vchSubType,
               ReplicationStatus = VCHSHOWREPLICATION, IsReportTo = vchIsReportTo, IsDE = vchIsDE, IsPE = vchIsPE, IsME = vchIsME, Email = vchEmail
         WHERE U.SystemCode = AddModDelUser.SystemCode AND U.UserCode = vchCode;
    ELSIF vchOperation = 'D' THEN
        DELETE FROM minono.UserDefaults D WHERE D.SystemCode = AddModDelUser.SystemCode AND D.UserCode = vchCode;
        DELETE FROM minono.UserName U WHERE U.SystemCode = AddModDelUser.SystemCode AND U.UserCode = vchCode;
    END IF;
END $$;

-- The FSM flags of a user (first set) and the vendors the user works for (second set).
CREATE FUNCTION User_GetFSMInfo(vchUserCode citext) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    flags refcursor;
    vendors refcursor;
BEGIN
    OPEN flags FOR SELECT COALESCE(U.IsDE, 'N') AS DE, COALESCE(U.IsPE, 'N') AS PE, COALESCE(U.IsME, 'N') AS ME
                     FROM minono.UserName U WHERE U.SystemCode = 'FSM' AND U.UserCode = vchUserCode;
    RETURN NEXT flags;
    OPEN vendors FOR SELECT V.UserCode, V.VendorCode, COALESCE(P.Name, '') AS VendorName
                       FROM fsm.UserVendor V LEFT JOIN falcoerp.POVendor P ON P.VendorCode = V.VendorCode
                      WHERE V.UserCode = vchUserCode ORDER BY V.VendorCode;
    RETURN NEXT vendors;
END $$;

-- Users and their access for the Search tab: one row per access or role a user holds (or, with no
-- module and no role asked, one row per user), filtered as the screen asks.
CREATE FUNCTION GetSearchUser(vchCompanyCode citext, vchModule citext, vchOption citext, vchAccess citext, vchUserCode citext,
                              vchWhsCode citext, vchRoleCode citext, vchIDX citext, vchFormName citext, numDeptCode integer,
                              vchEmpCompany citext, vchIncNormal citext, vchIncGeneric citext, vchIncSysMgr citext,
                              vchOnlyReq citext, vchMenu citext, SystemCode citext)
RETURNS TABLE (Sel boolean, UserCode citext, UserName citext, UserType citext, Type citext, WCO citext, Dept citext, DeptName citext,
               Company citext, PlantCode citext, IsFromRole citext, Code citext, Req citext, Apprv citext, Descr citext, RoleCode citext,
               AllowApprove citext, OriginalReq citext, Expire timestamp, Approve boolean, Expire_Old timestamp, Module citext, Menu citext)
LANGUAGE sql STABLE AS $$
    WITH users AS (
        SELECT U.*, CASE U.UserType WHEN 'G' THEN 'GENERIC' WHEN 'S' THEN 'SYSMGR' ELSE 'NORMAL' END AS TypeName, D.Description AS DeptDesc
          FROM minono.UserName U LEFT JOIN falcoerp.Department D ON D.CompanyCode = U.Company AND D.DeptCode = U.DeptCode
         WHERE U.SystemCode = GetSearchUser.SystemCode AND U.UserCode LIKE vchUserCode || '%'
           AND (vchEmpCompany = '' OR U.Company = vchEmpCompany) AND (numDeptCode = 0 OR U.DeptCode = numDeptCode)
           AND ((COALESCE(U.UserType, 'N') = 'N' AND vchIncNormal = 'Y') OR (U.UserType = 'G' AND vchIncGeneric = 'Y') OR (U.UserType = 'S' AND vchIncSysMgr = 'Y'))),
    rows AS (
        SELECT A.UserCode, A.Company, A.PlantCode, ''::citext AS IsFromRole, A.Code, COALESCE(A.Req, '') AS Req, COALESCE(A.Apprv, '') AS Apprv,
               replace(O.Descr, '&', '') || COALESCE(' - ' || S.Descr, '') AS Descr, ''::citext AS RoleCode, A.Expire, O.Module, O.Menu
          FROM minono.UserAccess A
          JOIN minono.MenuOptions O ON O.SystemCode = A.SystemCode AND A.Code LIKE O.Code || '%'
          LEFT JOIN minono.MenuOptionsScreen S ON S.SystemCode = O.SystemCode AND S.Code = O.Code AND O.Code || S.Opt = A.Code
         WHERE A.SystemCode = GetSearchUser.SystemCode AND vchRoleCode = '' AND (O.Code = A.Code OR S.Code IS NOT NULL)
        UNION ALL
        SELECT R.UserCode, R.Company, R.PlantCode, '*', '', COALESCE(R.Req, ''), COALESCE(R.Apprv, ''), 'ROLE: ' || O.RoleName, R.RoleCode, R.Expire, '', ''
          FROM minono.UserRoles R JOIN minono.Roles O ON O.SystemCode = R.SystemCode AND O.RoleCode = R.RoleCode
         WHERE R.SystemCode = GetSearchUser.SystemCode AND (vchRoleCode = '' OR R.RoleCode = vchRoleCode)
           AND vchModule = '' AND (vchOnlyReq = 'Y' OR vchRoleCode <> ''))
    SELECT false, U.UserCode, U.UserName, U.UserType, U.TypeName::citext, U.Company, U.DeptCode::text::citext, U.DeptDesc,
           X.Company, X.PlantCode, X.IsFromRole, X.Code, X.Req, X.Apprv, X.Descr, X.RoleCode,
           CASE WHEN EXISTS (SELECT 1 FROM minono.GetPlantListOpt(GetSearchUser.SystemCode, vchIDX, vchFormName, '2') P
                              WHERE P.PlantCode IN (X.PlantCode, X.Company)) THEN 'Y' ELSE 'N' END::citext,
           X.Req, X.Expire, false, X.Expire, X.Module, X.Menu
      FROM users U JOIN rows X ON X.UserCode = U.UserCode
     WHERE (vchModule <> '' OR vchOnlyReq = 'Y' OR vchRoleCode <> '')
       AND (vchCompanyCode = '' OR X.Company = vchCompanyCode) AND (vchWhsCode = '' OR X.PlantCode = vchWhsCode)
       AND (vchModule = '' OR X.Module = vchModule) AND (vchMenu = '' OR X.Menu = vchMenu)
       AND (vchOption = '' OR X.Code = CASE WHEN vchAccess <> '' THEN vchAccess ELSE vchOption END)
       AND (vchOnlyReq = 'N' OR X.Req IN ('+', '-'))
    UNION ALL
    SELECT false, U.UserCode, U.UserName, U.UserType, U.TypeName::citext, U.Company, U.DeptCode::text::citext, U.DeptDesc,
           U.Company, '', '', '', '', '', '', '', 'N', '', NULL::timestamp, false, NULL::timestamp, '', ''
      FROM users U
     WHERE vchModule = '' AND vchOnlyReq = 'N' AND vchRoleCode = ''
       AND (vchCompanyCode = '' OR EXISTS (SELECT 1 FROM minono.UserGrants G WHERE G.SystemCode = U.SystemCode AND G.UserCode = U.UserCode AND G.Company = vchCompanyCode))
       AND (vchWhsCode = '' OR EXISTS (SELECT 1 FROM minono.UserGrants G WHERE G.SystemCode = U.SystemCode AND G.UserCode = U.UserCode AND G.PlantCode = vchWhsCode))
    ORDER BY 2, 9, 10, 12
$$;
