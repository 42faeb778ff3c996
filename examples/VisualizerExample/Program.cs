/*
 * The single command-line argument picks a sample object, a visualizer type and the object source
 * that carries the object to it. For string, stringbuilder, xdocument, sqlcommand and
 * sqlconnection, VisualizerDevelopmentHost shows the dialog, and the object the host holds
 * afterwards is printed. For efquery and efcontext, an Entity Framework query or context goes to
 * EFDbContextVisualizer.TestShowVisualizer instead. ShopContext supplies those Entity Framework
 * samples and the connection string the SQL samples share.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using IXDETO.CodeVisualizer.ObjectSource;
using IXDETO.CodeVisualizer.SBVisualizer;
using IXDETO.CodeVisualizer.Visualizers;
using Microsoft.VisualStudio.DebuggerVisualizers;

namespace VisualizerExample
{
    public class Customer
    {
        /// <summary>
        /// Id is the key by Entity Framework's naming convention, as it is for Order.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Virtual so Entity Framework may load it lazily through a proxy; Order.CustomerId is
        /// taken as its foreign key by convention.
        /// </summary>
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
        /// <summary>
        /// A local SQLEXPRESS instance with Windows authentication; the sqlcommand and
        /// sqlconnection samples build their connections from it too.
        /// </summary>
        public const string ConnectionString = @"Data Source=.\SQLEXPRESS;Initial Catalog=Shop;Integrated Security=True";

        static ShopContext()
        {
            // With no initializer, Entity Framework neither creates nor checks the Shop database
            // when the context is first used.
            Database.SetInitializer<ShopContext>(null);
        }

        /// <summary>
        /// The final true makes the context own the connection and dispose it with itself; being
        /// private, a context can only come from Create, which supplies the compiled model.
        /// </summary>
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
            // The provider name and manifest token let Build make the model without opening the
            // connection to learn the server version; Compile turns it into the DbCompiledModel
            // the constructor takes.
            return new ShopContext(builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile());
        }

        /// <summary>
        /// A context with one customer added, one modified and one order deleted.
        /// </summary>
        public static ShopContext CreateWithChanges()
        {
            var context = Create();
            // Added: the new customer keeps Id 0 until it is saved.
            context.Customers.Add(new Customer { Name = "Ana" });
            // Attach enters customer 1 as Unchanged; the change tracker then sees it as Modified
            // once changes are detected, because Name differs from the value it recorded.
            var customer = context.Customers.Attach(new Customer { Id = 1, Name = "Rui" });
            customer.Name = "Rui Costa";
            // Remove needs an entity the context tracks, hence the Attach first; order 7 ends up
            // Deleted.
            context.Orders.Remove(context.Orders.Attach(new Order { Id = 7, CustomerId = 1, Total = 12.5m }));
            // Nothing is saved, so all three changes stay pending in the returned context.
            return context;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Does the debugger's part for a replaceable variable: shows the named visualizer on a
        /// sample, then prints the sample as the debugged program holds it once the dialog closed.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            object target;
            Type visualizer;
            Type objectSource = typeof(VisualizerObjectSource);
            // Any other count of arguments, or an unknown word, reaches the usage message and exit
            // code 1; lower-casing lets "XDocument" match "xdocument".
            switch (args.Length == 1 ? args[0].ToLowerInvariant() : "")
            {
                case "string":
                    target = "SELECT Id, Name\r\nFROM Customers";
                    visualizer = typeof(CodeVisualizer);
                    break;
                case "stringbuilder":
                    target = new StringBuilder("Line one\r\nLine two");
                    visualizer = typeof(StringBuilderVisualizer);
                    break;
                case "xdocument":
                    target = XDocument.Parse("<customers><customer id=\"1\">Rui</customer></customers>");
                    visualizer = typeof(XDocumentVisualizer);
                    objectSource = typeof(XDoccumentVisualizerObjectSource);
                    break;
                case "sqlcommand":
                    // The connection is only built, never opened here; the command uses the
                    // connection object source, as the sqlconnection case does.
                    target = new SqlCommand("SELECT Id, Name FROM Customers WHERE Name LIKE @name", new SqlConnection(ShopContext.ConnectionString));
                    visualizer = typeof(SqlCommandVisualizer);
                    objectSource = typeof(SqlConnectionVisualizerObjectSource);
                    break;
                case "sqlconnection":
                    target = new SqlConnection(ShopContext.ConnectionString);
                    visualizer = typeof(SqlConnectionVisualizer);
                    objectSource = typeof(SqlConnectionVisualizerObjectSource);
                    break;
                // The EF samples take nothing back.
                case "efquery":
                    // Where and OrderBy only compose the query; no database call is made by this
                    // line.
                    EFDbContextVisualizer.TestShowVisualizer(ShopContext.Create().Customers.Where(c => c.Name.StartsWith("R")).OrderBy(c => c.Name));
                    return 0;
                case "efcontext":
                    EFDbContextVisualizer.TestShowVisualizer(ShopContext.CreateWithChanges());
                    return 0;
                default:
                    Console.Error.WriteLine("usage: VisualizerExample.exe string|stringbuilder|xdocument|sqlcommand|sqlconnection|efquery|efcontext");
                    return 1;
            }
            // The final true lets the visualizer replace the object it was given.
            var host = new VisualizerDevelopmentHost(target, visualizer, objectSource, true);
            host.ShowVisualizer();
            // The object after any replacement the visualizer made.
            var held = host.DebuggeeObject;
            // Commands and connections print their text, because their ToString shows the type
            // rather than the command or connection string.
            Console.WriteLine(held is SqlCommand ? ((SqlCommand)held).CommandText
                : held is SqlConnection ? ((SqlConnection)held).ConnectionString
                : held.ToString());
            return 0;
        }
    }
}
