/*
 * Serializable paging state: page count, current page number, page size and total item count,
 * exposed through plain properties with no checks. PagingView reads and updates PageNo and
 * PageCount.
 */
using System;
using UnityEngine;

[Serializable]
public class PageAttribute
{
	[SerializeField]
	private int pageCount;

	[SerializeField]
	private int pageNo;

	[SerializeField]
	private int pageSize;

	[SerializeField]
	private int totalCount;

	public int PageCount
	{
		get
		{
			return pageCount;
		}
		set
		{
			pageCount = value;
		}
	}

	public int PageNo
	{
		get
		{
			return pageNo;
		}
		set
		{
			pageNo = value;
		}
	}

	public int PageSize
	{
		get
		{
			return pageSize;
		}
		set
		{
			pageSize = value;
		}
	}

	public int TotalCount
	{
		get
		{
			return totalCount;
		}
		set
		{
			totalCount = value;
		}
	}
}
