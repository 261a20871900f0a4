/*
 * An immutable pair of product id and expiration date, set only through the constructor.
 */
using System;

namespace PrileRex.Common.Models.ApiServer.Results
{
    public class Product
    {
        public Product(string productId, DateTime expirationDate)
        {
            ProductId = productId;
            ExpirationDate = expirationDate;
        }

        public string ProductId { get; private set; }

        public DateTime ExpirationDate { get; private set; }
    }
}
