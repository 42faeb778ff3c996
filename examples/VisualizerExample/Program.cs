using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using IXDETO.CodeVisualizer.SBVisualizer;
using IXDETO.CodeVisualizer.Visualizers;

namespace VisualizerExample
{
    public class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public virtual List<Order> Orders { get; set; }
    }

    public class Order
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Two-class context whose model is built for SQL Server 2008 in code, so no server is asked.
    /// </summary>
    public class ShopContext : DbContext
    {
        public const string ConnectionString = @"Data Source=.\SQLEXPRESS;Initial Catalog=Shop;Integrated Security=True";

        static ShopContext()
        {
            Database.SetInitializer<ShopContext>(null);
        }

        private ShopContext(DbCompiledModel model)
            : base(new SqlConnection(ConnectionString), model, true)
        {
        }

        public DbSet<Customer> Customers { get; set; }

        public DbSet<Order> Orders { get; set; }

        public static ShopContext Create()
        {
            var builder = new DbModelBuilder();
            builder.Entity<Customer>();
            builder.Entity<Order>();
            return new ShopContext(builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile());
        }

        /// <summary>
        /// A context with one customer added, one modified and one order deleted.
        /// </summary>
        public static ShopContext CreateWithChanges()
        {
            var context = Create();
            context.Customers.Add(new Customer { Name = "Ana" });
            var customer = context.Customers.Attach(new Customer { Id = 1, Name = "Rui" });
            customer.Name = "Rui Costa";
            context.Orders.Remove(context.Orders.Attach(new Order { Id = 7, CustomerId = 1, Total = 12.5m }));
            return context;
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            switch (args.Length == 1 ? args[0].ToLowerInvariant() : "")
            {
                case "string":
                    CodeVisualizer.TestShowVisualizer("SELECT Id, Name\r\nFROM Customers");
                    break;
                case "stringbuilder":
                    StringBuilderVisualizer.TestShowVisualizer(new StringBuilder("Line one\r\nLine two"));
                    break;
                case "xdocument":
                    XDocumentVisualizer.TestShowVisualizer(XDocument.Parse("<customers><customer id=\"1\">Rui</customer></customers>"));
                    break;
                case "sqlcommand":
                    SqlCommandVisualizer.TestShowVisualizer(new SqlCommand("SELECT Id, Name FROM Customers WHERE Name LIKE @name", new SqlConnection(ShopContext.ConnectionString)));
                    break;
                case "sqlconnection":
                    SqlConnectionVisualizer.TestShowVisualizer(new SqlConnection(ShopContext.ConnectionString));
                    break;
                case "efquery":
                    EFDbContextVisualizer.TestShowVisualizer(ShopContext.Create().Customers.Where(c => c.Name.StartsWith("R")).OrderBy(c => c.Name));
                    break;
                case "efcontext":
                    EFDbContextVisualizer.TestShowVisualizer(ShopContext.CreateWithChanges());
                    break;
                default:
                    Console.Error.WriteLine("usage: VisualizerExample.exe string|stringbuilder|xdocument|sqlcommand|sqlconnection|efquery|efcontext");
                    return 1;
            }
            return 0;
        }
    }
}
