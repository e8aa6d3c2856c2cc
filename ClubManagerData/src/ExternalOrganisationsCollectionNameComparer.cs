/*
 * Orders ExternalOrganisation objects by OrganisationName with string CompareTo; both Sort methods
 * use it, and arguments of any other type fail the cast.
 */
using System;
using System.Xml.Schema;
using TalvoTec;

namespace ClubManagerData
{
	public class ExternalOrganisationsCollectionNameComparer : System.Collections.IComparer
	{
		public int Compare( object x, object y )
		{
			ExternalOrganisation organisationX = (ExternalOrganisation) x;
			ExternalOrganisation organisationY = (ExternalOrganisation) y;
			return organisationX.OrganisationName.CompareTo(organisationY.OrganisationName);
		}
	}
}
