// Stand-in: builds the PostgreSQL SQL of the small EF6 provider, only for the two statements of
// FederationUserProfileProviderSql: the FirstOrDefault query on ExternalPid and the insert.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace EF6Npgsql
{
    /// <summary>
    /// Stand-in SQL builder: a query tree (a Project over a Limit over a Filter over a Scan) becomes a
    /// SELECT ... WHERE ... LIMIT n, an insert tree an INSERT; every value goes in as a parameter.
    /// </summary>
    internal class SqlBuilder
    {
        private readonly DbCommand command;

        public SqlBuilder(DbCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// Builds the SQL of a command tree and adds its parameters to the command
        /// </summary>
        /// <param name="tree">Query or insert tree</param>
        /// <returns>SQL</returns>
        public string Build(DbCommandTree tree)
        {
            DbQueryCommandTree query = tree as DbQueryCommandTree;
            if (query != null)
            {
                // EF6 sets the values of these parameters before it runs the command.
                foreach (KeyValuePair<string, TypeUsage> parameter in query.Parameters)
                {
                    AddParameter(parameter.Key, null);
                }
                return Select(query.Query);
            }

            DbInsertCommandTree insert = tree as DbInsertCommandTree;
            // An insert tree with a Returning clause, as EF6 builds for store-generated columns,
            // falls through to the exception below in this stub, whereas the public EF6 provider
            // for Npgsql writes such an insert with a RETURNING clause.
            if (insert != null && insert.Returning == null)
            {
                List<DbSetClause> clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                    Table(insert.Target.Expression),
                    string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))),
                    string.Join(", ", clauses.Select(c => Scalar(c.Value))));
            }

            throw new NotSupportedException("EF6Npgsql stand-in: no SQL for " + tree.GetType().Name);
        }

        private string Select(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Project:
                    DbProjectExpression project = (DbProjectExpression)expression;
                    DbNewInstanceExpression row = (DbNewInstanceExpression)project.Projection;
                    IEnumerable<string> columns = ((RowType)row.ResultType.EdmType).Properties.Select((p, i) => Scalar(row.Arguments[i]) + " AS " + Quote(p.Name));
                    return string.Format("SELECT {0} FROM {1}", string.Join(", ", columns), From(project.Input));
                case DbExpressionKind.Limit:
                    DbLimitExpression limit = (DbLimitExpression)expression;
                    return string.Format("{0} LIMIT {1}", Select(limit.Argument), Convert.ToInt64(((DbConstantExpression)limit.Limit).Value));
                case DbExpressionKind.Filter:
                    DbFilterExpression filter = (DbFilterExpression)expression;
                    return string.Format("SELECT * FROM {0} WHERE {1}", From(filter.Input), Scalar(filter.Predicate));
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table(expression);
            }
            // Only Project, Limit, Filter and Scan are translated in this stub; any other query
            // shape throws, while the public EF6 provider for Npgsql translates most LINQ queries.
            throw new NotSupportedException("EF6Npgsql stand-in: no SQL for " + expression.ExpressionKind);
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Equals:
                    DbComparisonExpression comparison = (DbComparisonExpression)expression;
                    return Scalar(comparison.Left) + " = " + Scalar(comparison.Right);
                case DbExpressionKind.Property:
                    DbPropertyExpression property = (DbPropertyExpression)expression;
                    return Scalar(property.Instance) + "." + Quote(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Quote(((DbVariableReferenceExpression)expression).VariableName);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Constant:
                    return "@" + AddParameter("p" + command.Parameters.Count, ((DbConstantExpression)expression).Value);
                case DbExpressionKind.Null:
                    return "NULL";
            }
            throw new NotSupportedException("EF6Npgsql stand-in: no SQL for " + expression.ExpressionKind);
        }

        private string From(DbExpressionBinding binding)
        {
            string source = binding.Expression.ExpressionKind == DbExpressionKind.Scan ? Table(binding.Expression) : "(" + Select(binding.Expression) + ")";
            return source + " AS " + Quote(binding.VariableName);
        }

        private static string Table(DbExpression scan)
        {
            EntitySet set = (EntitySet)((DbScanExpression)scan).Target;
            return (set.Schema == null ? string.Empty : Quote(set.Schema) + ".") + Quote(set.Table ?? set.Name);
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private string AddParameter(string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return name;
        }
    }
}
