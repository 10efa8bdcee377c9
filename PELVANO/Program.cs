/*
 * Starts the web app: MVC with Newtonsoft.Json binding, which turns the controllers' [FromBody]
 * dynamic bodies into JObject, and in-memory sessions holding the login values they read.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PELVANO.Clases;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews().AddNewtonsoftJson();
builder.Services.AddDistributedMemoryCache();
builder.Services.AddSession();

var app = builder.Build();
// Settings are copied into static fields before requests are served; missing Correo values read as
// 0 or false.
ClassConnexionMySQL.CadenaConexion = app.Configuration.GetConnectionString("MySQL");
ClassConnexionMSSQL.CadenaConexion = app.Configuration.GetConnectionString("MSSQL");
Encrypt.Clave = app.Configuration["Encrypt:Clave"];
ClassMetodos.ServidorCorreo = app.Configuration["Correo:Servidor"];
ClassMetodos.PuertoCorreo = app.Configuration.GetValue<int>("Correo:Puerto");
ClassMetodos.SslCorreo = app.Configuration.GetValue<bool>("Correo:Ssl");

app.UseStaticFiles();
app.UseRouting();
app.UseSession();
app.MapControllerRoute("default", "{controller=Login}/{action=Index}/{name?}/{id?}/{asing?}");
// A six-segment URL exceeds the five the default route allows, so it reaches this route.
app.MapControllerRoute("eliminar", "{controller}/{action}/{catalogo}/{consulta}/{recurso}/{id}");
app.Run();

public partial class Program { }
