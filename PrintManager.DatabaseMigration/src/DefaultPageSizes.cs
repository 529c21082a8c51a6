/*
 * Migration 4, tagged with the ResetPageSizes profile, seeds the PageSizes table on the
 * migration's connection and transaction. Up first writes a built-in page size with an empty name,
 * zero width and height and the default mono and color costs. It then writes one of two fixed
 * lists, chosen by IsLorrobex. Every row goes through AddPageSize, which inserts the row when no
 * active row has that name and otherwise updates it.
 */
using System;
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration
{
    [Migration(4)]
    [Profile("ResetPageSizes")]
    public class DefaultPageSizes : ForwardOnlyMigration
    {
        private const double DefaultMonoCost = 0.05;
        private const double DefaultColorCost = 0.1;

        public override void Up()
        {
            Execute.WithConnection(CreateDefaultPageSize);
            Execute.WithConnection(AddPageSizes);
        }

        private void CreateDefaultPageSize(IDbConnection conn, IDbTransaction tran)
        {
            AddPageSize(conn, tran, new PageSize("", 0, 0, DefaultMonoCost, DefaultColorCost) {Type = PageSizeType.BuiltIn});
        }


        private void AddPageSizes(IDbConnection conn, IDbTransaction tran)
        {
            foreach(var ps in this.IsLorrobex() ? PageSize.LorrobexPageSizes : PageSize.PrintManagerPageSizes)
            {
                AddPageSize(conn, tran, ps);
            }
        }


        internal static void AddPageSize(IDbConnection conn, IDbTransaction tran, PageSize ps)
        {
            // Rows match by Name among those with Active > 0. The UPDATE branch does not set Type,
            // so an existing row keeps its type.
            var query = @"
	if( not exists(select NULL From [PageSizes] where [Name] = @Name and Active > 0)) BEGIN
	    INSERT [dbo].[PageSizes] ([Active], [Type], [Name], [Width], [Height], [MonoCostPerPage], [ColorCostPerPage]) VALUES (1, @Type, @Name, @Width, @Height, @MonoCostPerPage, @ColorCostPerPage)
	END
    else BEGIN
        UPDATE [dbo].[PageSizes] SET  [Name] = @Name, [Width] = @Width, [Height] = @Height, [MonoCostPerPage] = @MonoCostPerPage, [ColorCostPerPage] = @ColorCostPerPage
        where [Name] = @Name and Active > 0
    END
";

            conn.Execute(query, new { ps.Name, ps.Type, ps.Width, ps.Height, ps.MonoCostPerPage, ps.ColorCostPerPage }, tran);
        }

    }
}
