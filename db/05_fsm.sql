-- FSM: the vendors an FSM user works for.
CREATE SCHEMA fsm;
SET search_path = fsm, public;

CREATE TABLE UserVendor (UserCode citext, VendorCode citext, PRIMARY KEY (UserCode, VendorCode));

-- Source logs: what each vendor supplies an item at, per plant.
CREATE TABLE SourceLog (
    SourceLogNo bigint PRIMARY KEY, Item citext, SLType citext, SLDate timestamp, PlantCode citext, VendorCode citext, VendorType citext,
    SC citext, SalesType citext, CurrencyCode citext, UnitCost numeric(18,4), FixMetal citext, MetalCode citext, MetalPrice numeric(18,4),
    POPrice numeric(18,4), TotalToolUP numeric(18,4), ToolSource citext, StatusDisplay citext, ImpDuty numeric(9,2), ExpDuty numeric(9,2),
    VendorShipTermCode citext, ShipFromCode citext, ZoneCode citext, zrrCode citext, OriginCountryCode citext, IncoTermCode citext,
    DeliveryPointCode citext, FreightCurrencyCode citext, FreightPriceKG numeric(18,4), RouteCode citext, Peso numeric(18,4),
    FreightPrice numeric(18,4), QtyLimit integer, QtyLimitBO integer, Qty integer, Weeks integer, FLT integer, TLT integer, BoxQty integer,
    LOP citext, TCStatus citext, Status citext, FPN citext, ManualChange citext, CostType citext, StatusCostType citext, WATLT integer,
    Rev integer, Closed boolean DEFAULT false);

-- The caption (first set) and the source logs of an item (second set), with the colours the grid shows.
CREATE FUNCTION SourceLog_Get(vchSearchType citext, vchItem citext, vchPlant citext DEFAULT '', vchVendor citext DEFAULT '', vchType citext DEFAULT '',
                              intSLNo bigint DEFAULT 0, intNotSLNo bigint DEFAULT 0, vchFPN citext DEFAULT '', bitShowClosed integer DEFAULT 0,
                              vchSalesType citext DEFAULT '')
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    caption refcursor;
    logs refcursor;
BEGIN
    OPEN caption FOR SELECT ('Source Log - Item: ' || vchItem || CASE WHEN vchPlant <> '' THEN ' Plant: ' || vchPlant ELSE '' END
                            || CASE WHEN vchVendor <> '' THEN ' Vendor: ' || vchVendor ELSE '' END)::citext AS Caption;
    RETURN NEXT caption;
    OPEN logs FOR
        SELECT S.SLType, S.SourceLogNo, S.SLDate, S.PlantCode, S.VendorCode, S.VendorType, S.SC, S.SalesType, S.CurrencyCode, S.UnitCost,
               S.FixMetal, S.MetalCode, S.MetalPrice, S.POPrice, S.TotalToolUP, S.ToolSource, S.StatusDisplay, S.ImpDuty, S.ExpDuty,
               S.VendorShipTermCode, S.ShipFromCode, S.ZoneCode, S.zrrCode, S.OriginCountryCode, S.IncoTermCode, S.DeliveryPointCode,
               S.FreightCurrencyCode, S.FreightPriceKG, S.RouteCode, S.Peso, S.FreightPrice, S.QtyLimit, S.QtyLimitBO, S.Qty, S.Weeks,
               S.FLT, S.TLT, S.BoxQty, S.LOP, S.TCStatus,
               (CASE WHEN S.Status = 'A' THEN 'A' ELSE 'I' END)::citext AS StatusForColor, S.Status, S.Item, false AS Sel, S.ManualChange,
               (CASE S.Status WHEN 'A' THEN 'White' WHEN 'P' THEN 'LightYellow' ELSE 'LightGray' END)::citext AS Color,
               S.CostType, (CASE WHEN S.Rev > 0 THEN 'LightBlue' ELSE '' END)::citext AS RevStaColor, S.StatusCostType, S.WATLT, S.Rev
          FROM fsm.SourceLog S
         WHERE S.Item = vchItem AND (vchPlant = '' OR S.PlantCode = vchPlant) AND (vchVendor = '' OR S.VendorCode = vchVendor)
           AND (vchType = '' OR vchType = 'AVL' OR S.SLType = vchType) AND (intSLNo = 0 OR S.SourceLogNo = intSLNo)
           AND S.SourceLogNo <> intNotSLNo AND (vchFPN = '' OR S.FPN = vchFPN) AND (bitShowClosed = 1 OR NOT S.Closed)
           AND (vchSalesType = '' OR S.SalesType = vchSalesType)
         ORDER BY S.SourceLogNo;
    RETURN NEXT logs;
END $$;

-- The structure of a finished part number (FPN) in a plant: parts and part sequences under it.
CREATE TABLE FPNStructure (
    Plant citext, FPN citext, SC citext, NodeId integer, ParentId integer, Type citext, Code citext, Description citext, Status citext,
    PRIMARY KEY (Plant, FPN, NodeId));

-- The nodes of an FPN's tree, parents before children (P the FPN, F a part, A a part sequence).
CREATE FUNCTION FPNTree_Get(vchPlant citext, vchFPN citext, vchSC citext DEFAULT '')
RETURNS TABLE (NodeId integer, ParentId integer, Type citext, Code citext, Description citext, Status citext) LANGUAGE sql STABLE AS $$
    SELECT S.NodeId, S.ParentId, S.Type, S.Code, S.Description, S.Status FROM fsm.FPNStructure S
     WHERE S.Plant = vchPlant AND S.FPN = vchFPN AND (vchSC = '' OR S.SC = vchSC OR S.Type = 'P')
     ORDER BY S.NodeId
$$;
