-- Stand-in for the control center's tables that the plugin and the stand-in window use.
DROP TABLE IF EXISTS extrafielddata;
DROP TABLE IF EXISTS extrafield;
DROP TABLE IF EXISTS contacts;
DROP TABLE IF EXISTS clients;
DROP TABLE IF EXISTS properties;

CREATE TABLE clients (
  ClientID INT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL
);

CREATE TABLE contacts (
  ContactID INT PRIMARY KEY,
  ClientID INT NOT NULL,
  FirstName VARCHAR(100) NOT NULL,
  LastName VARCHAR(100) NOT NULL,
  Email VARCHAR(200) NOT NULL
);

CREATE TABLE extrafield (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Form INT NOT NULL,
  Name VARCHAR(100) NOT NULL,
  Sort INT NOT NULL,
  NoBreak VARCHAR(10) NOT NULL,
  FType VARCHAR(10) NOT NULL,
  Section VARCHAR(100) NOT NULL,
  UnEditable VARCHAR(10) NOT NULL,
  Collapsed VARCHAR(10) NOT NULL,
  Fill VARCHAR(100) NOT NULL,
  LtGuid VARCHAR(36) NOT NULL,
  IsPassword VARCHAR(10) NOT NULL,
  IsEncrypted VARCHAR(10) NOT NULL,
  IsHidden VARCHAR(10) NOT NULL,
  IsRestricted VARCHAR(10) NOT NULL,
  ViewPermissions VARCHAR(100) NOT NULL,
  EditPermissions VARCHAR(100) NOT NULL
);

CREATE TABLE extrafielddata (
  ID INT NOT NULL,
  ExtraFieldID INT NOT NULL,
  Value VARCHAR(255) NOT NULL,
  UNIQUE KEY (ID, ExtraFieldID)
);

CREATE TABLE properties (
  Name VARCHAR(100) PRIMARY KEY,
  Value VARCHAR(255) NOT NULL
);

INSERT INTO clients (ClientID, Name) VALUES (1, 'Contoso Dental'), (2, 'Northwind Legal');
INSERT INTO contacts (ContactID, ClientID, FirstName, LastName, Email) VALUES
  (1, 1, 'Ana', 'Lima', 'ana@contoso.example'),
  (2, 2, 'Ben', 'Ode', 'ben@northwind.example');
