/*
 * Handles order data mostly through stored procedures run on the context's Database. Commands run
 * at once. Some queries are materialized before they return and others are returned deferred.
 * GetMaxSequence is the only method that uses the base GetMany. Sequence numbers flow between
 * several calls: GetMaxSequence gives the highest imaged sequence, and InsertOrderInfo,
 * DeleteOrderInfo, CopyLast and the filter queries take sequences as arguments. GetByJobOrderSeq
 * and GetImagePreviews pass the same jobID, filter, filterSeq and filterSet parameters to their
 * respective procedures.
 */
using VelviNex.DataAccess.Contracts;
using VelviNex.DataAccess.Core;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VelviNex.DataAccess.Repositories
{
    public class OrderRepository : RepositoryBase<Order>, IOrderRepository
    {
        public OrderRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        public void DeleteOrderInfo(int jobId, int sequence)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@JobId", jobId),
                new SqlParameter("@SequenceStart", sequence)
            };

            DataContext.Database.ExecuteSqlCommand("OrdersDeleteInfo @JobId, @SequenceStart", parameters.ToArray());
        }

        /// <summary>
        /// The parameter list puts SequenceStop before JobId, matching the order in the SQL text.
        /// First throws InvalidOperationException if the procedure returns no row.
        /// </summary>
        public Order InsertOrderInfo(int jobId, int sequenceStop)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@SequenceStop", sequenceStop),
                new SqlParameter("@JobId", jobId)
            };

            return DataContext.Database.SqlQuery<Order>("OrdersInsertInfo @SequenceStop, @JobId", parameters.ToArray()).First();
        }

        /// <summary>
        /// Same call as InsertOrderInfo but targets the _v4 procedure, and it also throws if no row
        /// comes back.
        /// </summary>
        public Order InsertOrderInfo_v4(int jobId, int sequenceStop)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@SequenceStop", sequenceStop),
                new SqlParameter("@JobId", jobId)
            };

            return DataContext.Database.SqlQuery<Order>("OrdersInsertInfo_v4 @SequenceStop, @JobId", parameters.ToArray()).First();
        }

        /// <summary>
        /// Runs two procedures in order: the pre-order update, then the express data entry rules
        /// with the same school and job. refresh is sent as 1 or 0.
        /// </summary>
        public void UpdateWithPreOrder(int jobId, int schoolId, bool refresh = false)
        {
            var sql = "UpdateOrderWithPreOrders @schoolId, @jobId, @refresh";
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@schoolId", schoolId),
                new SqlParameter("@jobId", jobId),
                new SqlParameter("@refresh", refresh ? 1 : 0)
            };

            DataContext.Database.ExecuteSqlCommand(sql, parameters.ToArray());

            sql = "UpdateOrderExpressDataEntryRules @schoolId, @jobId";
            parameters = new List<SqlParameter>()
            {
                new SqlParameter("@schoolId", schoolId),
                new SqlParameter("@jobId", jobId)
            };

            DataContext.Database.ExecuteSqlCommand(sql, parameters.ToArray());
        }

        public void CopyLast(int jobId, int orderId, int seq)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@jobId", jobId),
                new SqlParameter("@orderId", orderId),
                new SqlParameter("@orderSeq", seq)
            };

            DataContext.Database.ExecuteSqlCommand("OrderCopyLast @jobId, @orderId, @orderSeq", parameters.ToArray());
        }

        public int GetMaxSequence(int jobId)
        {
            try
            {
                // Max throws on an empty set, so a job with no imaged orders falls into the catch
                // and returns 0; a database error reaches the caller.
                return GetMany(o => o.JobId == jobId && o.ImageName != null).Max(o => o.Sequence);
            }
            catch (InvalidOperationException)
            {
                return 0;
            }
        }

        public IEnumerable<OrderImagePreview> GetImagePreviews(int jobId, int seq, int filter, int filterSet)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@jobID", jobId),
                new SqlParameter("@filter", filter),
                new SqlParameter("@filterSeq", seq),
                new SqlParameter("@filterSet", filterSet)
            };

            return DataContext.Database.SqlQuery<OrderImagePreview>("[dbo].[OrderImagePreviewFilteredV2] @jobID, @filter, @filterSeq, @filterSet", parameters.ToArray()).ToList();
        }

        /// <summary>
        /// Returned deferred, so the procedure runs when the caller enumerates the result.
        /// </summary>
        public IEnumerable<JobOrderServiceInfo> GetOrderServices(int jobId, int orderId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@jobId", jobId),
                new SqlParameter("@orderId", orderId)
            };

            return DataContext.Database.SqlQuery<JobOrderServiceInfo>("dbo.JobOrderService @jobId, @orderId", parameters.ToArray());
        }

        /// <summary>
        /// Returns null when the procedure gives no row. orderSeq is the only optional filter.
        /// </summary>
        public OrderInfo GetByJobOrderSeq(int jobId, int? orderSeq, int filter, int filterSet)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@jobID", jobId),
                new SqlParameter("@filter", filter)
            };

            if (orderSeq.HasValue)
            {
                parameters.Add(new SqlParameter("@filterSeq", orderSeq));
            }
            else
            {
                // A SqlParameter whose Value is null is not sent to the server, so DBNull.Value is
                // used to pass an explicit SQL NULL.
                parameters.Add(new SqlParameter("@filterSeq", System.DBNull.Value));
            }

            parameters.Add(new SqlParameter("@filterSet", filterSet));

            return DataContext.Database.SqlQuery<OrderInfo>("[dbo].[OrderGetWithFilterV2] @jobID, @filter, @filterSeq, @filterSet", parameters.ToArray()).FirstOrDefault();
        }

        /// <summary>
        /// Runs SlateOrder at once with the job, order and school ids.
        /// </summary>
        public void Slate(int jobId, int orderId, int schoolId)
        {
            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@jobID", jobId),
                new SqlParameter("@orderId", orderId),
                new SqlParameter("@schoolId", schoolId)
            };

            DataContext.Database.ExecuteSqlCommand("[dbo].[SlateOrder] @jobId, @orderId, @schoolId", parameters.ToArray());
        }
    }
}
