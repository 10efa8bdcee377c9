/*
 * Exercises rendered pages and the catalog delete endpoint through logged-in clients from the
 * shared Fabrica fixture. Each test first seeds rows with Fabrica.Sql or Fabrica.Valor. It then
 * logs in with fabrica.Entrar, calls a page or endpoint, and checks the HTML text or the JSON
 * reply together with what is left in the database. The "App" collection attribute makes these
 * tests run one at a time and receive the injected Fabrica, so seeded rows from other test classes
 * may already be present.
 */
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class PaginasTests
    {
        private readonly Fabrica fabrica;

        public PaginasTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        [Fact]
        public async Task Admin_Index_muestra_las_cuentas_de_activos_del_colaborador()
        {
            Fabrica.Colaborador(2100, "clave2100", 1);
            // Each triple is (id_clave_interna, id_clave_interna_asignado, status) for one 'DASH'
            // asset. Collaborator 2100 is the owner, the assignee or both, under several statuses,
            // so each dashboard counter gets its own inputs. The first two triples are identical,
            // so both rows must be counted separately.
            foreach (int[] activo in new[] { new[] { 2100, 2100, 2 }, new[] { 2100, 2100, 2 }, new[] { 2100, 1000, 4 }, new[] { 2100, 2100, 9 }, new[] { 2100, 2100, 10 }, new[] { 2100, 1000, 3 }, new[] { 1000, 2100, 1 }, new[] { 1000, 2100, 4 } })
            {
                Fabrica.Sql("INSERT INTO activos_base (activo,descripcion,id_clave_interna,id_clave_interna_asignado,status) VALUES ('DASH','Silla',@p0,@p1,@p2)", activo[0], activo[1], activo[2]);
            }
            HttpClient cliente = await fabrica.Entrar("2100", "clave2100");

            string html = await cliente.GetStringAsync("/Admin/Index");

            // Captures each dashboard card's number and label. Labels are HTML-decoded so accented
            // ones such as "Tránsito" match the literal keys below. ToDictionary throws on a
            // repeated label, so two cards with the same text fail the test.
            var cuentas = Regex.Matches(html, "<h2 class=\"mb-0 text-dark\">(\\d+)</h2>\\s*<span class=\"text-muted\">([^<]+)</span>").ToDictionary(m => System.Net.WebUtility.HtmlDecode(m.Groups[2].Value), m => int.Parse(m.Groups[1].Value));
            // Eleven cards must be rendered even though only eight of them are checked by value.
            Assert.Equal(11, cuentas.Count);
            Assert.Equal(5, cuentas["Mis Activos"]);
            Assert.Equal(1, cuentas["Nuevos Activos"]);
            Assert.Equal(0, cuentas["Asignaciones en Tránsito"]);
            Assert.Equal(1, cuentas["Asignaciones Rechazadas"]);
            Assert.Equal(1, cuentas["Transferencias de Entrada"]);
            Assert.Equal(1, cuentas["Transferencias de Salida"]);
            Assert.Equal(1, cuentas["Bajas en Tránsito"]);
            Assert.Equal(1, cuentas["Mis Bajas"]);
        }

        [Fact]
        public async Task Delete_borra_el_registro_y_sin_derecho_de_eliminar_no_borra()
        {
            // The profile is inserted and its id is read back in the same batch through
            // LAST_INSERT_ID. Its only rights row (next line) grants everything on resource 8
            // except eliminar.
            int sinEliminar = System.Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Sin eliminar','',1); SELECT LAST_INSERT_ID()"));
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,@p0,8,1,1,1,0,0,1)", sinEliminar);
            Fabrica.Colaborador(2101, "clave2101", sinEliminar);
            object borrar = Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Borrar','',1); SELECT LAST_INSERT_ID()");
            object queda = Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Queda','',1); SELECT LAST_INSERT_ID()");

            // The admin client (Entrar with no arguments) deletes the 'Borrar' profile.
            // Collaborator 2101, who lacks eliminar, tries to delete 'Queda'.
            JToken borrado = await Fabrica.Post(await fabrica.Entrar(), "/catalogos/Delete", new { catalogo = "perfiles", recurso = "8", ident = borrar });
            JToken negado = await Fabrica.Post(await fabrica.Entrar("2101", "clave2101"), "/catalogos/Delete", new { catalogo = "perfiles", recurso = "8", ident = queda });

            Assert.Equal("Se Elimino Correctamente", (string)borrado["msg"]);
            Assert.Equal(0L, Fabrica.Valor("SELECT COUNT(*) FROM perfiles WHERE idPerfiles=@p0", borrar));
            // A refused delete replies without a msg key, and the row count on the next line
            // proves nothing was removed.
            Assert.Null(negado["msg"]);
            Assert.Equal(1L, Fabrica.Valor("SELECT COUNT(*) FROM perfiles WHERE idPerfiles=@p0", queda));
        }

        [Fact]
        public async Task La_confirmacion_de_borrado_y_la_pagina_del_catalogo_llevan_sus_valores()
        {
            HttpClient cliente = await fabrica.Entrar();

            // The route segments after Catalogo must come back as the values of the hidden inputs
            // named by data-campos.
            string eliminar = await cliente.GetStringAsync("/Catalogos/Eliminar/Catalogo/motivos/12/77");
            string pagina = await cliente.GetStringAsync("/Catalogos/V1/motivos/12");

            Assert.Contains("value=\"motivos\" data-campos=\"catalogo\"", eliminar);
            Assert.Contains("value=\"12\" data-campos=\"recurso\"", eliminar);
            Assert.Contains("value=\"77\" data-campos=\"ident\"", eliminar);
            Assert.Contains("{ \"recurso\": \"motivos\", \"id\": \"12\"}", pagina);
            Assert.Contains("show_modal('/Catalogos/Insertar/motivos/12',3)", pagina);
            Assert.Contains("<nav id=\"menu\">", pagina);
        }
    }
}
