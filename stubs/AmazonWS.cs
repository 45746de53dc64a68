// Stand-in for the Amazon E-Commerce Service web reference, which can't be reached from here: the proxy
// classes with the members Amazon.cs uses, plus the actors, product group and sales rank that a search
// matches on. ItemSearch answers from amazon-catalog.txt, shipped beside the assembly.
using System;
using System.IO;
using System.Linq;

namespace AmazonWS.com.amazon.webservices
{
    public class AWSECommerceService
    {
        public ItemSearchResponse ItemSearch(ItemSearch ItemSearch1)
        {
            // Only the first request is read, and SubscriptionId, AssociateTag and ResponseGroup
            // go unused, whereas the real service checks the subscription and lets the response
            // groups choose which fields come back.
            ItemSearchRequest request = ItemSearch1.Request[0];
            var items = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "amazon-catalog.txt"))
                .Skip(1).Select(line => line.Split('\t')).Select(f => new Item
                {
                    SalesRank = f[1],
                    ItemAttributes = new ItemAttributes
                    {
                        ProductGroup = f[0], Actor = f[2].Split(';'), Title = f[3], TheatricalReleaseDate = f[4],
                        ListPrice = new Price { FormattedPrice = f[5] },
                        RunningTime = new DecimalWithUnits { Value = decimal.Parse(f[6]) }
                    },
                    OfferSummary = new OfferSummary { LowestUsedPrice = new Price { FormattedPrice = f[7] }, TotalUsed = f[8] }
                })
                .Where(i => i.ItemAttributes.ProductGroup == request.SearchIndex && i.ItemAttributes.Actor.Contains(request.Actor));
            // Any other sort value keeps the file's order here, where the real service applies
            // each sort it supports.
            if (request.Sort == "salesrank")
                items = items.OrderBy(i => int.Parse(i.SalesRank));
            return new ItemSearchResponse { Items = new[] { new Items { Item = items.ToArray() } } };
        }
    }

    public class ItemSearch
    {
        public string SubscriptionId;
        public string AssociateTag;
        public ItemSearchRequest[] Request;
    }

    public class ItemSearchRequest
    {
        public string SearchIndex;
        public string Actor;
        public string[] ResponseGroup;
        public string Sort;
    }

    public class ItemSearchResponse
    {
        public Items[] Items;
    }

    public class Items
    {
        public Item[] Item;
    }

    public class Item
    {
        public string SalesRank;
        public ItemAttributes ItemAttributes;
        public OfferSummary OfferSummary;
    }

    public class ItemAttributes
    {
        public string[] Actor;
        public string ProductGroup;
        public string TheatricalReleaseDate;
        public string Title;
        public Price ListPrice;
        public DecimalWithUnits RunningTime;
    }

    public class Price
    {
        public string FormattedPrice;
    }

    public class DecimalWithUnits
    {
        public decimal Value;
    }

    public class OfferSummary
    {
        public Price LowestUsedPrice;
        public string TotalUsed;
    }
}
