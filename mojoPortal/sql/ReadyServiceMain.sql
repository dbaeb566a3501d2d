CREATE TABLE rs_tblCompany (
    CompanyId int NOT NULL PRIMARY KEY,
    CompanyName nvarchar(200) NOT NULL,
    ConnectionString nvarchar(1000) NOT NULL
);

CREATE TABLE rs_tblEmployee (
    EmployeeId int NOT NULL PRIMARY KEY,
    CompanyId int NOT NULL REFERENCES rs_tblCompany (CompanyId),
    FirstName nvarchar(100),
    MiddleName nvarchar(100),
    LastName nvarchar(100),
    Email nvarchar(200),
    State nvarchar(50),
    UserName nvarchar(100) NOT NULL,
    Password nvarchar(100) NOT NULL,
    PIN nvarchar(50),
    Token nvarchar(100),
    IsActive bit NOT NULL,
    EnableLogin bit NOT NULL
);
