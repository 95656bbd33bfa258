/*
 * Builds the records for one imported row: an Order with up to ten product and quantity slots, the
 * OrderService entries for optional extras, and the SubjectData for the pictured student.
 * CreateOrder fills the identifying fields, then hands off to UpdateOrderWithPackages. That method
 * parses the package field into numbered packages and copies each one into its matching slot.
 * CreateOrderServices gathers between zero and three services, one for each extra the row asks
 * for, each tagged with a fixed service id. The methods keep no state between calls and work only
 * from their arguments.
 */
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using VelviNex.Factory.Contracts;
using System;
using System.Collections.Generic;

namespace VelviNex.Facotry.Services
{
    public class JobFactoryService : IJobFactoryService
    {
        /// <summary>
        /// Values written to OrderService.ServiceId; each extra on a row maps to one of these ids.
        /// </summary>
        public const int SERVICEID_RETOUCH = 1002;
        public const int SERVICEID_PERSONALIZED = 1003;
        public const int SERVICEID_GREENSCREEN = 1005;

        public Order CreateOrder(int jobId, int accountId, int recId, ImportOrder importOrder)
        {
            var order = new Order
            {
                JobId = jobId,
                AccountId = accountId,
                RecId = recId,
                ImageName = importOrder.FileName
            };

            // The row's Package field must not be null, because ParsePackage splits it without a
            // check.
            UpdateOrderWithPackages(importOrder, order);

            return order;
        }

        public void UpdateOrderWithPackages(ImportOrder importOrder, Order order)
        {
            // Keys start at 1 and rise by one per package, so each key is also the number of the
            // slot it fills.
            IDictionary<int, Package> packages = ParsePackage(importOrder.Package);

            foreach (var packageKvp in packages)
            {
                // Order has slots 1 to 10, so an eleventh or later package is dropped. Slots with
                // no package keep whatever value they already had.
                switch (packageKvp.Key)
                {
                    case 1:
                        order.P1 = packageKvp.Value.P;
                        order.Q1 = packageKvp.Value.Q;
                        break;

                    case 2:
                        order.P2 = packageKvp.Value.P;
                        order.Q2 = packageKvp.Value.Q;
                        break;

                    case 3:
                        order.P3 = packageKvp.Value.P;
                        order.Q3 = packageKvp.Value.Q;
                        break;

                    case 4:
                        order.P4 = packageKvp.Value.P;
                        order.Q4 = packageKvp.Value.Q;
                        break;

                    case 5:
                        order.P5 = packageKvp.Value.P;
                        order.Q5 = packageKvp.Value.Q;
                        break;

                    case 6:
                        order.P6 = packageKvp.Value.P;
                        order.Q6 = packageKvp.Value.Q;
                        break;

                    case 7:
                        order.P7 = packageKvp.Value.P;
                        order.Q7 = packageKvp.Value.Q;
                        break;

                    case 8:
                        order.P8 = packageKvp.Value.P;
                        order.Q8 = packageKvp.Value.Q;
                        break;

                    case 9:
                        order.P9 = packageKvp.Value.P;
                        order.Q9 = packageKvp.Value.Q;
                        break;

                    case 10:
                        order.P10 = packageKvp.Value.P;
                        order.Q10 = packageKvp.Value.Q;
                        break;
                }
            }
        }

        /// <summary>
        /// The list is new on each call and is never null; a row with no extras gives an empty
        /// list.
        /// </summary>
        public IEnumerable<OrderService> CreateOrderServices(int jobId, int orderId, ImportOrder importOrder)
        {
            List<OrderService> services = new List<OrderService>();

            // These calls fix the order of the list: green screen first, then retouch, then
            // personalize.
            CreateGreenScreenService(jobId, orderId, importOrder, services);
            CreateRetouchService(jobId, orderId, importOrder, services);
            CreatePersonalizeService(jobId, orderId, importOrder, services);

            return services;
        }

        /// <summary>
        /// ShootKey is stored in Custom1, Team in Custom2 and Room in Homeroom. FileName,
        /// Background, Retouch, Personalize and Package are not carried over.
        /// </summary>
        public SubjectData CreateSubjectData(int schoolId, ImportOrder importOrder)
        {
            return new SubjectData
            {
                Custom1 = importOrder.ShootKey,
                StudentId = importOrder.StudentId,
                FirstName = importOrder.FirstName,
                LastName = importOrder.LastName,
                Teacher = importOrder.Teacher,
                Grade = importOrder.Grade,
                Homeroom = importOrder.Room,
                Custom2 = importOrder.Team,
                SchoolId = schoolId,
                Email = importOrder.Email
            };
        }



        //Helpers
        private void CreateRetouchService(int jobId, int orderId, ImportOrder importOrder, List<OrderService> services)
        {
            if (IsRetouchingService(importOrder))
            {
                // Retouch carries no text of its own, so the value is the fixed flag "1".
                services.Add(CreateOrderService(jobId, orderId, SERVICEID_RETOUCH, "1"));
            }
        }

        private void CreateGreenScreenService(int jobId, int orderId, ImportOrder importOrder, List<OrderService> services)
        {
            string background = GetGreenScreen(importOrder);

            if (!string.IsNullOrEmpty(background))
            {
                // The background text itself is stored as the service value.
                services.Add(CreateOrderService(jobId, orderId, SERVICEID_GREENSCREEN, background));
            }
        }

        private void CreatePersonalizeService(int jobId, int orderId, ImportOrder importOrder, List<OrderService> services)
        {
            if (!string.IsNullOrEmpty(importOrder.Personalize))
            {
                services.Add(CreateOrderService(jobId, orderId, SERVICEID_PERSONALIZED, importOrder.Personalize));
            }
        }

        /// <summary>
        /// Null is turned into an empty string, and any other value is returned unchanged. A
        /// background made only of spaces therefore still counts and creates a service.
        /// </summary>
        private string GetGreenScreen(ImportOrder importOrder)
        {
            if (string.IsNullOrEmpty(importOrder.Background))
            {
                return string.Empty;
            }

            return importOrder.Background;
        }

        private bool IsRetouchingService(ImportOrder importOrder)
        {
            if (string.IsNullOrEmpty(importOrder.Retouch))
            {
                return false;
            }
            // Only a single "r" or "R" turns retouching on; values such as "yes" or "r " give
            // false.
            return importOrder.Retouch.ToLower() == "r";
        }

        private OrderService CreateOrderService(int jobId, int orderId, int serviceId, string value)
        {
            return new OrderService
            {
                JobId = jobId,
                OrderId = orderId,
                ServiceId = serviceId,
                ServiceValueText = value
            };
        }

        /// <summary>
        /// Example: "A.2//B" gives key 1 with product "A" and quantity 2, and key 2 with product
        /// "B" and quantity 1.
        /// </summary>
        private IDictionary<int, Package> ParsePackage(string field)
        {
            Dictionary<int, Package> parsedPackage = new Dictionary<int, Package>();

            // Split always returns at least one entry, so an empty field still gives one package
            // with an empty product and quantity 1, and slot 1 is always written.
            string[] packages = field.Split(new string[] { "//" }, StringSplitOptions.None);
            int iPackage = 1;

            foreach (string package in packages)
            {
                string product = string.Empty;
                // Quantity 1 is used when the package has no dot.
                int q = 1;

                var productAndQuantity = package.Split('.');

                // Anything after a second dot is ignored, so "A.2.3" gives product "A" and
                // quantity 2.
                product = productAndQuantity[0];
                if (productAndQuantity.Length > 1)
                {
                    // The return value is not checked. On failure TryParse sets q to 0, so "A.x"
                    // gives quantity 0, not 1.
                    int.TryParse(productAndQuantity[1], out q);
                }

                parsedPackage.Add(iPackage, new Package
                {
                    P = product,
                    Q = q
                });
                iPackage++;
            }

            return parsedPackage;
        }
    }
    /// <summary>
    /// Holds one parsed package: the product text in P and its quantity in Q.
    /// </summary>
    class Package
    {
        public string P { get; set; }
        public int Q { get; set; }
    }
}
