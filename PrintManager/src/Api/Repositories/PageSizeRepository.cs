using Dapper;
using PrintManager.Api.Models;
using PrintManager.Repositories;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrintManager.Api.Repositories
{
    /// <summary>
    /// Page size lookups; sizes marked IsDefault are never returned.
    /// </summary>
    public class PageSizeRepository : PMPBaseRepository
    {
        /// <summary>
        /// Gets info about all page sizes in the system from the database.
        /// </summary>
        public List<PageSizeModel> GetAllPageSizes()
        {
            //Set up the SQL command
            string sql = @"
select
    PageSizeID,
    Name as PageSizeName,
    Width,
    Height,
    cast(Active as bit) as Active
from PageSizes
where IsDefault=0
order by PageSizeName;
";
            // Empty parameter set; the query takes no inputs.
            var parameters = new DynamicParameters();

            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                return connection.Query<PageSizeModel>(sql, parameters).ToList();
            }
        }

        /// <summary>
        /// Gets info about the page sizes whose name starts with the search term.
        /// </summary>
        public List<PageSizeModel> SearchPageSizes(string searchTerm)
        {
            //Set up the SQL command
            string sql = @"
select
    PageSizeID,
    Name as PageSizeName,
    Width,
    Height,
    cast(Active as bit) as Active
from PageSizes
where IsDefault=0
    and Name like @searchTerm + '%'
order by PageSizeName;
";

            // The term is used as a LIKE prefix without escaping, so % or _ in it act as
            // wildcards. A null term makes the pattern null and returns no rows; an empty term
            // matches all non-default sizes.
            var parameters = new
            {
                searchTerm
            };

            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                return connection.Query<PageSizeModel>(sql, parameters)
                    .ToList();
            }
        }
    }
}
