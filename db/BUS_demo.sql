-- The bus map database on PostgreSQL: the tables, the stored procedures the data layer calls
-- (as functions, reached through stubs/SqlServer) and a few stops near the map's centre.

CREATE TABLE BUS_STOP (
    BS_ID varchar(10) PRIMARY KEY,
    BS_NAME varchar(100) NOT NULL,
    BS_COORDINATE_X float8 NOT NULL,  -- latitude
    BS_COORDINATE_Y float8 NOT NULL,  -- longitude
    BS_STATUS int NOT NULL DEFAULT 1
);

-- A route between two stops; the walking links go here too.
CREATE TABLE BUS_ROUTE (
    BS_STARTED_ID varchar(10) NOT NULL REFERENCES BUS_STOP,
    BS_END_ID varchar(10) NOT NULL REFERENCES BUS_STOP,
    DISTANCE float8 NOT NULL,  -- km
    TIME float8 NOT NULL       -- minutes
);

CREATE FUNCTION SP_VIEWLISTBUSSTOP() RETURNS SETOF BUS_STOP
    LANGUAGE sql AS 'SELECT * FROM BUS_STOP ORDER BY BS_ID';

CREATE FUNCTION SP_VIEWBUSSTOPINCYCLE(COORDINATE_X float8, COORDINATE_Y float8, RADIDUS float8) RETURNS SETOF BUS_STOP
    LANGUAGE sql AS 'SELECT * FROM BUS_STOP WHERE sqrt((BS_COORDINATE_X - $1) ^ 2 + (BS_COORDINATE_Y - $2) ^ 2) <= $3 ORDER BY BS_ID';

CREATE FUNCTION SP_VIEWLISTBUSROUTEBYLINEID(BS_STARTED_ID varchar, BS_END_ID varchar) RETURNS SETOF BUS_ROUTE
    LANGUAGE sql AS 'SELECT * FROM BUS_ROUTE WHERE BS_STARTED_ID = $1 AND BS_END_ID = $2';

CREATE FUNCTION SP_INSERTVITUALROUTE(BS_STARTED_ID varchar, BS_END_ID varchar, DISTANCE float8, "time" float8) RETURNS void
    LANGUAGE sql AS 'INSERT INTO BUS_ROUTE VALUES ($1, $2, $3, $4)';

-- BS01-BS02 and BS02-BS03 lie within 0.005 of each other, BS01-BS03 and BS04 farther;
-- BS01 -> BS02 is linked already.
INSERT INTO BUS_STOP VALUES
    ('BS01', 'Ben Thanh', 10.7796, 106.6849, 1),
    ('BS02', 'Dinh Doc Lap', 10.7816, 106.6869, 1),
    ('BS03', 'Nha Tho Duc Ba', 10.7836, 106.6889, 1),
    ('BS04', 'Cho Nancy', 10.77, 106.7, 1);
INSERT INTO BUS_ROUTE VALUES ('BS01', 'BS02', 0.31, 4);
