DROP TABLE IF EXISTS [dbo].[Person]
GO
CREATE TABLE [dbo].[Person] (
	[Id] int IDENTITY(1,1) NOT NULL,
	[Name] varchar(50) NOT NULL,
	[Born] datetime NULL,
	CONSTRAINT [PK_Person] PRIMARY KEY ([Id])
)
GO

DROP PROCEDURE IF EXISTS [dbo].[Person_INSERT]
GO
CREATE PROCEDURE [dbo].[Person_INSERT]
	@Id int OUTPUT,
	@Name varchar(50),
	@Born datetime
AS
BEGIN
	INSERT INTO [dbo].[Person] ([Name], [Born]) VALUES (@Name, @Born);
	SET @Id = SCOPE_IDENTITY();
END
GO
DROP PROCEDURE IF EXISTS [dbo].[Person_UPDATE]
GO
CREATE PROCEDURE [dbo].[Person_UPDATE]
	@Id int,
	@Name varchar(50),
	@Born datetime
AS
BEGIN
	UPDATE [dbo].[Person] SET [Name] = @Name, [Born] = @Born WHERE [Id] = @Id;
END
GO
DROP PROCEDURE IF EXISTS [dbo].[Person_DELETE]
GO
CREATE PROCEDURE [dbo].[Person_DELETE]
	@Id int
AS
BEGIN
	DELETE FROM [dbo].[Person] WHERE [Id] = @Id;
END
GO

