-- Sample database update, one batch between GO lines each.
ALTER TABLE Items ADD Barcode varchar(50) NULL
GO
UPDATE Items SET Barcode = '' WHERE Barcode IS NULL
GO
