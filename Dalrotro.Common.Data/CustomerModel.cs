/*
 * Holds one customer's settings as a plain property bag: firm identity and address, email and SMTP
 * settings, timesheet, leave, billing and invoice options, and many feature switches, plus an
 * optional related Document. No member checks or links any other member; the only computed member
 * is WeekDaysCollection, which builds a fixed two-item list for a drop-down. The nullable
 * properties can be left without a value, while the plain bool and int properties fall back to
 * false and 0 when not set. UserModel.Customer points to this type.
 */
using System.Collections.Generic;

namespace Dalrotro.Common.Data
{
    /// <summary>
    /// Populated and read by callers; the class holds no defaults of its own beyond the language
    /// defaults.
    /// </summary>
    public class CustomerModel
    {
        public long CustomerId { get; set; }
        public string Name { get; set; }
        public long? AddressId { get; set; }
        public int? CustomerStatusId { get; set; }
        public long? ModifiedBy { get; set; }
        public System.DateTime? ModifiedDate { get; set; }
        public string FirmLogo { get; set; }
        public System.DateTime? CreatedDate { get; set; }
        public string Guid { get; set; }
        public string EmailCaption { get; set; }
        public string ResponseEmail { get; set; }
        public string ResponsePassword { get; set; }
        public string ServiceTax { get; set; }
        public string DateFormat { get; set; }
        public string SubDomain { get; set; }
        public bool isAutoApprovedTimeSheet { get; set; }
        public int? DaysOfWork { get; set; }
        /// <summary>
        /// A non-nullable int, so an unset price reads as 0 rather than as missing.
        /// </summary>
        public int SubscriptionPrice { get; set; }
        public bool LeaveApplicationEmail { get; set; }
        public bool LeaveApprovalEmail { get; set; }
        public bool EnableMSOfficeAddIns { get; set; }
        public bool EnableTimeEntryFromOfficeAddIn { get; set; }
        public bool DocumentDescriptionRequired { get; set; }

        #region Relations
        /// <summary>
        /// Related document object; it is a separate property and nothing here ties it to
        /// CustomerLogoId or FirmLogo.
        /// </summary>
        public DocumentModel Document { get; set; }
        #endregion

        /// <summary>
        /// Builds a new list on every read, so items added to or removed from the returned list are
        /// lost on the next read.
        /// </summary>
        public List<DropDownItem> WeekDaysCollection
        {
            get
            {
                List<DropDownItem> weekdays = new List<DropDownItem>();
                // Yields exactly two items, Value 5 with Text "5" and Value 6 with Text "6";
                // change the bounds to offer other choices.
                for (int i = 5; i <= 6; i++)
                    weekdays.Add(new DropDownItem { Value = i, Text = i.ToString() });
                return weekdays;
            }
        }

        public int? WorkHours { get; set; }
        public bool IsCaseAssignmentEmail { get; set; }
        public int? AllowedUsers { get; set; }
        public bool AutoCaseAssignment { get; set; }
        public int? TimeSheetLockStatus { get; set; }
        public int? TimeSheetLockSelectedDay { get; set; }
        public string NotificationEmailCaption { get; set; }
        public string NotificationEmailReplyAddress { get; set; }
        public bool CreateMatterFromTimeTracking { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PinCode { get; set; }
        public string LayOut { get; set; }
        /// <summary>
        /// Typed as bool, so it carries a yes or no value rather than a numeric key.
        /// </summary>
        public bool InvoiceSettingId { get; set; }
        public string TimesheetFormattingXsl { get; set; }
        public int? TimeSheetEditWindow { get; set; }

        public long? CustomerLogoId { get; set; }
        public int? BillingTypeId { get; set; }
        public int? BillingFrequencyId { get; set; }
        public int? BillingTermId { get; set; }
        public bool CaptureFromAndToTimeInTimeTracking { get; set; }
        public bool CaptureActivityInTimeTracking { get; set; }
        public bool AutoGenerateFileNo { get; set; }
        public bool CustomMatterCode { get; set; }
        public bool DailyNotification { get; set; }
        public bool WeeklyNotification { get; set; }
        public bool MonthlyNotification { get; set; }
        /// <summary>
        /// A nullable bool with three states: true, false, or no value.
        /// </summary>
        public bool? CACSFunctions { get; set; }
        public bool ProceedingService { get; set; }
        public bool StopwatchEnable { get; set; }
        public bool InlineTimeEntry { get; set; }
        public bool BulkTimeEntry { get; set; }
        public bool? AssignProceedingToAllAssociatesOnMatter { get; set; }
        public bool DocumentUploadByTimeTracking { get; set; }
        public bool NewMatterNotificationSummary { get; set; }
        /// <summary>
        /// LeaveCycleId and WeekOffId are non-nullable ints, so an unset value reads as 0.
        /// </summary>
        public int LeaveCycleId { get; set; }
        public string SMTPHost { get; set; }
        /// <summary>
        /// The port is kept as text; any conversion to a number happens outside this class.
        /// </summary>
        public string SMTPPort { get; set; }
        public bool ConsiderHolidaysAsLeave { get; set; }
        public bool ActivityReminder { get; set; }
        public int? DaysBeforeReminder { get; set; }
        public string VoucherFormat { get; set; }
        public string DefaultEmail { get; set; }
        public string DefaultPassword { get; set; }
        public bool? InvoiceOverdueReminder { get; set; }
        public bool? InvoiceOverdueReminderSandBoxMode { get; set; }
        public string SandBoxRecipients { get; set; }
        public string FirmContactNo { get; set; }
        public bool MatterTimeExceedNotification { get; set; }
        public bool ProceedingFollowup { get; set; }
        public int WeekOffId { get; set; }
        public bool MatterSelfAssignment { get; set; }
        public bool ShowQtyAndUnitPriceInInvoice { get; set; }
        public int? TimeEntryViewTypeId { get; set; }
        public bool TallyExport { get; set; }
        public int? BackDatedExpenseEntryAllowedDays { get; set; }
        public bool AllowFutureDateForExpenseSubmission { get; set; }
        public bool AllowFutureDateForTimeEntry { get; set; }
    }
}
