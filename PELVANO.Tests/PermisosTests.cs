/*
 * Checks the two endpoints that save a profile's rights into perfilesrecursos. Fila builds rows
 * shaped like the JSON the permissions grid posts. An id of 0 asks for a new row, while a real
 * idperfilesRecursos targets an existing one. After each call the tests read the table back by
 * id_referencia to see what was written, kept or removed. Reference numbers 50 to 53 are used only
 * here, so each test looks at its own rows.
 */
using System;
using System.Data;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class PermisosTests
    {
        private readonly Fabrica fabrica;

        public PermisosTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        /// <summary>
        /// tipo is fixed at 2 and referencia at 50, consultar is on and agregar and denegar are
        /// off. Only editar and eliminar vary, so the assertions compare just those two flags per
        /// resource.
        /// </summary>
        private static object Fila(object id, int recurso, int editar, int eliminar)
        {
            return new { id, tipo = 2, referencia = 50, recurso, checkcon = 1, checkadd = 0, checkedit = editar, checkdelet = eliminar, checkdeny = 0 };
        }

        private static DataTable Permisos()
        {
            // Ordering by idRecursos makes Rows[0] resource 6 and Rows[1] the next resource in the
            // set.
            return Fabrica.Sql("SELECT idperfilesRecursos,idRecursos,editar,eliminar FROM perfilesrecursos WHERE id_referencia=50 ORDER BY idRecursos");
        }

        [Fact]
        public async Task InsertDatospermisos_y_UpdateDatosPermisos_guardan_cada_derecho()
        {
            HttpClient cliente = await fabrica.Entrar();

            JToken alta = await Fabrica.Post(cliente, "/catalogos/InsertDatospermisos/20", new { datos = new[] { Fila(0, 6, 1, 0), Fila(0, 7, 0, 1) } });
            DataTable despuesAlta = Permisos();
            // Sends the existing resource-6 row with both flags flipped, plus a new row for
            // resource 9. Resource 7 is left out, and the table afterwards holds exactly 6 and 9.
            // So the update replaces the profile's whole set: 7 is dropped and 9 is added.
            JToken cambio = await Fabrica.Post(cliente, "/catalogos/UpdateDatosPermisos/4", new { datos = new[] { Fila(despuesAlta.Rows[0]["idperfilesRecursos"], 6, 0, 1), Fila(0, 9, 1, 1) } });
            DataTable despuesCambio = Permisos();

            Assert.Equal("1", (string)alta["status"]);
            // Flags go through Convert.ToInt32 so the comparison does not depend on the CLR type
            // the column is read as.
            Assert.Equal(new object[] { 6, 1, 0 }, new[] { despuesAlta.Rows[0]["idRecursos"], Convert.ToInt32(despuesAlta.Rows[0]["editar"]), Convert.ToInt32(despuesAlta.Rows[0]["eliminar"]) });
            Assert.Equal("1", (string)cambio["status"]);
            Assert.Equal(2, despuesCambio.Rows.Count);
            Assert.Equal(new object[] { 6, 0, 1 }, new[] { despuesCambio.Rows[0]["idRecursos"], Convert.ToInt32(despuesCambio.Rows[0]["editar"]), Convert.ToInt32(despuesCambio.Rows[0]["eliminar"]) });
            Assert.Equal(9, despuesCambio.Rows[1]["idRecursos"]);
        }

        [Fact]
        public async Task UpdateDatosPermisos_con_un_comando_que_falla_deja_la_tabla_como_estaba()
        {
            HttpClient cliente = await fabrica.Entrar();
            // Two existing rights rows for profile 51 are the state that must survive the failed
            // update.
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,51,6,1,1,1,1,0,1),(2,51,7,1,1,1,1,0,1)");

            // The second row's recurso is not a number. The reply must be status "0", and the
            // table must still hold only resources 6 and 7. This means neither the valid row for
            // 11 nor the removal of the old rows may persist.
            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/UpdateDatosPermisos/4", new { datos = new[] {
                new { id = 0, tipo = 2, referencia = 51, recurso = "11", checkcon = 1, checkadd = 1, checkedit = 1, checkdelet = 1, checkdeny = 0 },
                new { id = 0, tipo = 2, referencia = 51, recurso = "no es un recurso", checkcon = 1, checkadd = 1, checkedit = 1, checkdelet = 1, checkdeny = 0 } } });

            Assert.Equal("0", (string)respuesta["status"]);
            Assert.Equal(new[] { 6, 7 }, new[] { Convert.ToInt32(Fabrica.Valor("SELECT MIN(idRecursos) FROM perfilesrecursos WHERE id_referencia=51")), Convert.ToInt32(Fabrica.Valor("SELECT MAX(idRecursos) FROM perfilesrecursos WHERE id_referencia=51")) });
            Assert.Equal(2L, Fabrica.Valor("SELECT COUNT(*) FROM perfilesrecursos WHERE id_referencia=51"));
        }

        [Fact]
        public async Task UpdateDatosPermisos_sin_renglones_quita_todos_los_derechos_del_perfil()
        {
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,52,6,1,1,1,1,0,1),(2,52,7,1,1,1,1,0,1),(2,53,6,1,1,1,1,0,1)");

            // With no rows in datos, tipo and referencia are sent at the top level to say which
            // profile to clear. The row for profile 53 must stay.
            JToken respuesta = await Fabrica.Post(await fabrica.Entrar(), "/catalogos/UpdateDatosPermisos/4", new { datos = new object[0], tipo = 2, referencia = "52" });

            Assert.Equal("1", (string)respuesta["status"]);
            Assert.Equal(0L, Fabrica.Valor("SELECT COUNT(*) FROM perfilesrecursos WHERE id_referencia=52"));
            Assert.Equal(1L, Fabrica.Valor("SELECT COUNT(*) FROM perfilesrecursos WHERE id_referencia=53"));
        }
    }
}
