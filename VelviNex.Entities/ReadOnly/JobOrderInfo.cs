/*
 * State for working through one job's orders: job and program details, record and image counts,
 * the current order with its subject data, services and image previews, and filter, message and
 * manual entry values. JobOrderServiceInfo describes one service on the current order.
 */
namespace VelviNex.Entities.ReadOnly {
    using System.Collections.Generic;

    public class JobOrderInfo {
        public int JobId { get; set; }
        public string JobName { get; set; }
        public string JobType { get; set; }
        public string ProgramNumber { get; set; }
        public int SchoolId { get; set; }
        public int RecordCount { get; set; }
        public int ImageCount { get; set; }
        public OrderInfo CurrentOrder { get; set; }
        public SubjectData CurrentSubjectData { get; set; }
        public IEnumerable<JobOrderServiceInfo> CurrentOrderServices { get; set; }
        public IEnumerable<OrderImagePreview> ImagePreviews { get; set; }
        public bool IsFiltered { get; set; }
        public string Message { get; set; }
        public bool IsManualDataEntry { get; set; }
    }

    public class JobOrderServiceInfo {
        public int ServiceId { get; set; }
        public string ServiceDesc { get; set; }
        public bool IsTextInput { get; set; }
        public string DisplayDesc { get; set; }
        public string ServiceValueText { get; set; }
        /// <summary>
        /// Nullable, unlike ServiceId, so a row can carry a service with no JobOrderServicesId.
        /// </summary>
        public int? JobOrderServicesId { get; set; }
    }
}
