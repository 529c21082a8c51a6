-- DynanicPaymentReportView (900084; name spelt as the migrations spell it): a procedure listing the web payments
-- made between @StartDate and @EndDate (UTC). Also run by 900087 Down to restore this form.
-- One row per payment and fee (the fee columns are NULL for a payment without fees), with vendor, status and user
-- names. A NULL @StartDate or @EndDate leaves that end open.
CREATE OR ALTER PROCEDURE [dbo].[DynanicPaymentReportView]
    @StartDate datetime = NULL,
    @EndDate datetime = NULL
AS
BEGIN
    SET NOCOUNT ON;

    SELECT
        Payments.PaymentId,
        Payments.TransactionId,
        Payments.PaymentTimeUTC,
        Payments.PaymentVendorId,
        PaymentVendors.[Description] AS PaymentVendor,
        Payments.PaymentStatusId,
        PaymentStatus.[Description] AS PaymentStatus,
        Payments.UserID,
        Users.UserName,
        Users.FullName,
        Domains.DomainName,
        Payments.PurchaseName,
        Payments.PurchaseAccount,
        Payments.Subtotal,
        Payments.FeeTaxTotal,
        Payments.Total,
        Payments.Error,
        PaymentFees.PaymentFeeId,
        PaymentFees.Name AS FeeName,
        PaymentFees.Abbreviation AS FeeAbbreviation,
        PaymentFeeTypes.[Description] AS FeeType,
        Payments_PaymentFees.Amount AS FeeAmount
    FROM Payments
        LEFT JOIN PaymentVendors ON PaymentVendors.PaymentVendorId = Payments.PaymentVendorId
        LEFT JOIN PaymentStatus ON PaymentStatus.PaymentStatusId = Payments.PaymentStatusId
        LEFT JOIN Users ON Users.UserID = Payments.UserID
        LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
        LEFT JOIN Payments_PaymentFees ON Payments_PaymentFees.PaymentId = Payments.PaymentId
        LEFT JOIN PaymentFees ON PaymentFees.PaymentFeeId = Payments_PaymentFees.PaymentFeeId
        LEFT JOIN PaymentFeeTypes ON PaymentFeeTypes.PaymentFeeTypeId = PaymentFees.PaymentFeeTypeId
    WHERE (@StartDate IS NULL OR Payments.PaymentTimeUTC >= @StartDate)
        AND (@EndDate IS NULL OR Payments.PaymentTimeUTC <= @EndDate)
    ORDER BY Payments.PaymentTimeUTC, Payments.PaymentId;
END
GO
