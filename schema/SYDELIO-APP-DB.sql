CREATE TABLE [SampleUsers] (
	[UserId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[LoginName] NVARCHAR(50) NOT NULL UNIQUE,
	[NickName] NVARCHAR(100) NULL,
	[Password] NVARCHAR(100) NULL,
	[Email] NVARCHAR(256) NULL,
	[IsAdmin] BIT NOT NULL DEFAULT 0,
	[Disabled] BIT NOT NULL DEFAULT 0
);
CREATE TABLE [SupportAgent] (
	[UserId] INT NOT NULL,
	[IsPublic] BIT NOT NULL,
	[Name] NVARCHAR(100) NOT NULL,
	[Value] NVARCHAR(MAX) NULL,
	PRIMARY KEY ([UserId], [IsPublic], [Name])
);
CREATE TABLE [SupportDepartment] (
	[DepartmentId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] NVARCHAR(100) NOT NULL,
	[Description] NVARCHAR(MAX) NULL
);
CREATE TABLE [SupportDepartmentAgent] (
	[DepartmentId] INT NOT NULL,
	[UserId] INT NOT NULL,
	PRIMARY KEY ([DepartmentId], [UserId])
);
CREATE TABLE [SupportSession] (
	[SessionId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CustomerId] NVARCHAR(100) NULL,
	[AgentUserId] NVARCHAR(50) NULL,
	[DepartmentId] INT NOT NULL DEFAULT 0,
	[DisplayName] NVARCHAR(100) NULL,
	[Email] NVARCHAR(256) NULL,
	[IPAddress] NVARCHAR(100) NULL,
	[Culture] NVARCHAR(100) NULL,
	[Platform] NVARCHAR(100) NULL,
	[Browser] NVARCHAR(100) NULL,
	[Question] NVARCHAR(MAX) NULL,
	[CustomData] NVARCHAR(MAX) NULL,
	[ContextData] NVARCHAR(MAX) NULL,
	[ProductName] NVARCHAR(400) NULL,
	[ProductKey] NVARCHAR(400) NULL,
	[PageTitle] NVARCHAR(400) NULL,
	[PageUrl] NVARCHAR(MAX) NULL,
	[Referrer] NVARCHAR(MAX) NULL,
	[OAuthInfo] NVARCHAR(MAX) NULL,
	[OAuthKey] NVARCHAR(200) NULL,
	[BeginTime] DATETIME NOT NULL,
	[ActiveTime] DATETIME NOT NULL,
	[AgentRating] INT NOT NULL DEFAULT 0,
	[Tags] NVARCHAR(MAX) NULL,
	[SessionData] NVARCHAR(MAX) NULL,
	[Comment] NVARCHAR(MAX) NULL
);
CREATE INDEX [IX_SupportSession_BeginTime] ON [SupportSession] ([BeginTime]);
CREATE TABLE [SupportMissChat] (
	[MissChatId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BeginTime] DATETIME NOT NULL,
	[DepartmentId] INT NOT NULL DEFAULT 0,
	[AgentUserId] NVARCHAR(50) NOT NULL DEFAULT '',
	[CustomerId] NVARCHAR(100) NOT NULL,
	[DisplayName] NVARCHAR(100) NOT NULL DEFAULT '',
	[Email] NVARCHAR(256) NULL,
	[IPAddress] NVARCHAR(100) NULL,
	[Culture] NVARCHAR(100) NULL,
	[Platform] NVARCHAR(100) NULL,
	[Browser] NVARCHAR(100) NULL,
	[Question] NVARCHAR(MAX) NULL,
	[CustomDataDefinition] NVARCHAR(MAX) NULL,
	[ProductName] NVARCHAR(400) NULL,
	[ProductKey] NVARCHAR(400) NULL,
	[ContextData] NVARCHAR(MAX) NULL,
	[PageTitle] NVARCHAR(400) NULL,
	[PageUrl] NVARCHAR(MAX) NULL,
	[Referrer] NVARCHAR(MAX) NULL,
	[OAuthInfo] NVARCHAR(MAX) NULL,
	[OAuthKey] NVARCHAR(200) NULL
);
CREATE INDEX [IX_SupportMissChat_BeginTime] ON [SupportMissChat] ([BeginTime]);
CREATE TABLE [SupportMessage] (
	[MessageId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[SessionId] INT NOT NULL,
	[Sender] NVARCHAR(100) NULL,
	[Text] NVARCHAR(MAX) NULL,
	[Html] NVARCHAR(MAX) NULL,
	[Time] DATETIME NOT NULL
);
CREATE INDEX [IX_SupportMessage_SessionId] ON [SupportMessage] ([SessionId]);
CREATE TABLE [SupportFeedback] (
	[FeedbackId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FbTime] DATETIME NOT NULL,
	[Name] NVARCHAR(50) NULL,
	[Email] NVARCHAR(256) NULL,
	[Title] NVARCHAR(200) NULL,
	[Content] NVARCHAR(MAX) NULL,
	[CustomData] NVARCHAR(MAX) NULL,
	[PageUrl] NVARCHAR(MAX) NULL,
	[PageTitle] NVARCHAR(400) NULL,
	[Referrer] NVARCHAR(MAX) NULL,
	[IPAddress] NVARCHAR(100) NULL,
	[Culture] NVARCHAR(100) NULL,
	[Browser] NVARCHAR(100) NULL,
	[Platform] NVARCHAR(100) NULL,
	[OAuthInfo] NVARCHAR(MAX) NULL,
	[Comment] NVARCHAR(MAX) NULL,
	[CommentBy] NVARCHAR(100) NULL
);
CREATE TABLE [SupportCustomer] (
	[CustomerId] NVARCHAR(100) NOT NULL PRIMARY KEY,
	[DisplayName] NVARCHAR(100) NULL,
	[Email] NVARCHAR(256) NULL,
	[CustomerData] NVARCHAR(MAX) NULL,
	[SessionCount] INT NOT NULL DEFAULT 0
);
CREATE TABLE [SupportRule] (
	[RuleId] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Category] NVARCHAR(50) NOT NULL,
	[Mode] NVARCHAR(50) NULL,
	[Expression] NVARCHAR(MAX) NULL,
	[Sort] INT NOT NULL DEFAULT 0
);
CREATE TABLE [SupportSetting] (
	[Name] NVARCHAR(200) NOT NULL PRIMARY KEY,
	[Value] NVARCHAR(MAX) NULL
);
CREATE TABLE [SupportLangItem] (
	[Culture] NVARCHAR(50) NOT NULL,
	[Name] NVARCHAR(200) NOT NULL,
	[Value] NVARCHAR(MAX) NULL,
	PRIMARY KEY ([Culture], [Name])
);
-- The site's built-in English texts (culture en-us).
INSERT INTO [SupportLangItem] ([Culture], [Name], [Value]) VALUES
	(N'en-us', N'SS_MESSAGE_PLEASETYPENAME', N'Please type your name.'),
	(N'en-us', N'SS_MESSAGE_PLEASETYPEEMAIL', N'Please type a valid e-mail address.'),
	(N'en-us', N'SS_MESSAGE_NAMEWRONGLENGTH', N'Your name is too long.'),
	(N'en-us', N'SS_MESSAGE_THANKSFORSURVEY', N'Thank you very much!'),
	(N'en-us', N'UI_SendFile', N'Send a file'),
	(N'en-us', N'UI_AllowedFiles', N'Allowed file types:'),
	(N'en-us', N'UI_Send_UploadSuccessfully', N'The file was sent.'),
	(N'en-us', N'FileformatNotsupported', N'This file type is not supported'),
	(N'en-us', N'MaxFileSizeMustBeLessThan', N'The file must be smaller than');
