-- The editing configuration database: the editable layers, their schema columns and the
-- columns' values.
CREATE TABLE EditableLayer (
    ID GUID PRIMARY KEY,
    GeognoSIS8OverlaysID INTEGER,
    OverlayName TEXT
);

CREATE TABLE SchemaColumn (
    ID GUID PRIMARY KEY,
    EditableOverlayID GUID,
    DisplayName TEXT,
    IsMandatory BOOLEAN,
    IsFreeDataEntry BOOLEAN
);

CREATE TABLE SchemaColumnValues (
    ID GUID PRIMARY KEY,
    SchemaColumnID GUID,
    Value TEXT,
    Label TEXT,
    [Index] INTEGER,
    IsDefault BOOLEAN
);
