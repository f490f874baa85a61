CREATE SCHEMA IF NOT EXISTS dbo;
CREATE TABLE IF NOT EXISTS dbo."tbl_zLogs" (id serial PRIMARY KEY, "Web_Service" text, "Logs" text, "Parameters" text,
  "CustomerEmail" text, "IP_Source" text, "Date_Created" timestamp NOT NULL);
CREATE TABLE IF NOT EXISTS dbo."tbl_Customer" (id serial PRIMARY KEY, "Email" text, "Password" text, "CompanyName" text,
  "Phone" text, "CustomerNumber" text, "CustomerName" text, "DateCreated" timestamp NOT NULL);
CREATE TABLE IF NOT EXISTS dbo."tbl_Shipments" ("custNo" text, "purchaseOrderNumber" text, "SalesOrderArray" text,
  "Completed" boolean, "shipmentDestinationType" text, "shipFromAddress1" text, "shipFromAddress2" text,
  "shipFromAddress3" text, "shipFromCity" text, "shipFromRegion" text, "shipFromPostalCode" text, "shipFromCountry" text,
  "shipToAddress1" text, "shipToAddress2" text, "shipToAddress3" text, "shipToCity" text, "shipToRegion" text,
  "shipToPostalCode" text, "shipToCountry" text, "trackNo" text, "shipDate" timestamp, "shipmethod" text);
CREATE OR REPLACE FUNCTION dbo."usp_OrderShipmentNotification"("referenceNumber" text, "shipmentDateTimeStamp" timestamp,
  "queryType" text, "custNo" text) RETURNS SETOF dbo."tbl_Shipments" LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."tbl_Shipments" s WHERE s."custNo" = $4 AND CASE $3
    WHEN 'Item1' THEN s."purchaseOrderNumber" = $1
    WHEN 'Item2' THEN s."SalesOrderArray" = $1
    WHEN 'Item3' THEN s."shipDate" >= $2 ELSE false END
$$;
