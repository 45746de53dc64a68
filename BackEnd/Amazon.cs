using System;
using System.Web;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;
using System.Collections;
using System.Data.SqlClient;
using AmazonWS.com.amazon.webservices;

public class Amazon
{
	private AWSECommerceService myaws;
	private ItemSearchRequest myrequest;
	private ItemSearch mysearch;
	private ItemSearchResponse myresponse;
	private Items myresponsedata;
	private Item[] mydvds;

	/// <summary>
	/// SQL Server calls FillRow once per object yielded by the returned enumerable; its out
	/// parameters must match TableDefinition in order and type.
	/// </summary>
	[SqlFunction(FillRowMethodName="FillRow",
	TableDefinition="[Original Release Date] datetime,[Title] nvarchar(40),[Amazon List Price] smallmoney,[Running Time] int,[Amazon Used Price] smallmoney,[Used Stock] int")]
	public static IEnumerable SearchForActor(SqlString actor)
	{
		Amazon p = new Amazon();

		int numresults;

		// A NULL actor returns an empty table instead of calling the service.
		if (actor.IsNull == false)
		{
		// Default AmazonWS object
		p.myaws = new AWSECommerceService();

		// Default ItemSearchRequest object
		p.myrequest = new ItemSearchRequest();
		p.mysearch = new ItemSearch();
		p.myrequest.SearchIndex = "DVD";
		p.myrequest.Actor = actor.Value;
		p.myrequest.ResponseGroup = new string[] {"Medium"};

		// define the sort order
		p.myrequest.Sort = "salesrank";
		// set credentials
		p.mysearch.SubscriptionId = @"YOUR_SUBSCRIPTION_ID";
		p.mysearch.AssociateTag = "";
		p.mysearch.Request = new ItemSearchRequest[] {p.myrequest};

		// catch any web exception errors and simply return no results
		// typically this is caused by invalid characters in the 
		// search string
		try
		{
			// attempt to run the ItemSearch query
			p.myresponse = p.myaws.ItemSearch(p.mysearch);
			// Only the first Items block is read, matching the single request sent; a response
			// with no items throws here and falls into the catch, giving zero rows.
			p.myresponsedata = p.myresponse.Items[0];
			p.mydvds = p.myresponsedata.Item;
			numresults = p.mydvds.Length;
		}
		catch (Exception)
		{
			// if there were errors, return no results for
			// the fuunction
			return new Item[0];

		}

		// if there are results, return them, else return no results
		if (numresults > 0)
		{
			return p.mydvds;
		}
		else
		{
			return new Item[0];
		}
		}
		else
		{
			return new Item[0];
		}
	}

	public static void FillRow(Object obj,
		out SqlDateTime OriginalReleaseDate,
		out SqlString Title,
		out SqlMoney AmazonListPrice,
		out SqlInt32 RunningTime,
		out SqlMoney AmazonUsedPrice,
		out SqlInt32 UsedStock)
	{
		Item val = (Item)obj;
		
	try
	{
		// Each field sits in its own try block so one unreadable value yields a NULL column
		// without losing the rest of the row.
		OriginalReleaseDate = Convert.ToDateTime(val.ItemAttributes.TheatricalReleaseDate);
	}
	catch (Exception ex)
	{
		OriginalReleaseDate = SqlDateTime.Null;
	}

	try
	{
		// A title over 40 characters is cut to its first 40 so it fits the nvarchar(40) column;
		// any read failure, such as missing attributes, leaves the column NULL.
		if (val.ItemAttributes.Title.Length > 40)
			Title = val.ItemAttributes.Title.Substring(0, 40);
		else
			Title = val.ItemAttributes.Title;
	}
	catch (Exception ex)
	{
		Title = null;
	}

	try
	{
		// FormattedPrice is parsed as text, so a string SqlMoney cannot parse ends as NULL.
		AmazonListPrice = SqlMoney.Parse(val.ItemAttributes.ListPrice.FormattedPrice);
	}
	catch (Exception ex)
	{
		AmazonListPrice = SqlMoney.Null;
	}

	try
	{
		RunningTime = Convert.ToInt32(val.ItemAttributes.RunningTime.Value);
	}
	catch (Exception ex)
	{
		RunningTime = SqlInt32.Null;
	}

	try
	{
		AmazonUsedPrice = SqlMoney.Parse(val.OfferSummary.LowestUsedPrice.FormattedPrice);
	}
	catch (Exception ex)
	{
		AmazonUsedPrice = SqlMoney.Null;
	}

	try
	{
		UsedStock = Convert.ToInt32(val.OfferSummary.TotalUsed);
	}
	catch (Exception ex)
	{
		UsedStock = SqlInt32.Null;
	}

		return;
	} // end of function FillRow
}
