/*
 * Checks /catalogos/Catalogs twice: the administrator gets the grid header, content and permission
 * rows, while a collaborator whose profile lacks the view right gets status "0" and a text message
 * in info.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class CatalogosTests
    {
        private readonly Fabrica fabrica;

        public CatalogosTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        [Fact]
        public async Task Catalogs_da_encabezado_contenido_y_permisos()
        {
            HttpClient cliente = await fabrica.Entrar();

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Catalogs", new { recurso = "perfiles", id = 8 });

            Assert.Equal(1, (int)respuesta["status"]);
            // Header titles are compared in exact order, the actions column included.
            Assert.Equal(new[] { "Nombre", "Descripcion", "Acciones" }, respuesta["info"]["encabezado"].Select(c => (string)c["title"]));
            Assert.Contains(respuesta["info"]["contenido"], fila => (string)fila["Nombre"] == "Administrador");
            Assert.Equal(1, (int)respuesta["permisos"]["info"][0]["ver"]);
            //Los grids de activos no tienen vista de Ingresar: el administrador no tiene agregar
            JToken misactivos = await Fabrica.Post(cliente, "/catalogos/Catalogs", new { recurso = "misactivos", id = 21 });
            Assert.Equal(0, (int)misactivos["permisos"]["info"][0]["agregar"]);
        }

        [Fact]
        public async Task Catalogs_sin_derecho_de_ver_responde_no_tiene_permisos()
        {
            int perfil = System.Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Sin ver','',1); SELECT LAST_INSERT_ID()"));
            // Resource 8 with consultar 0 and every other right on, so the view right is the only
            // one missing.
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,@p0,8,0,1,1,1,0,1)", perfil);
            // Fixed clave 2001; the database lasts the whole run, so no other test may create this
            // clave.
            Fabrica.Colaborador(2001, "clave2001", perfil);
            HttpClient cliente = await fabrica.Entrar("2001", "clave2001");

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Catalogs", new { recurso = "perfiles", id = 8 });

            // Read as text here, so the value must come back as "0".
            Assert.Equal("0", (string)respuesta["status"]);
            Assert.Equal("No tiene permisos", (string)respuesta["info"]);
        }
    }
}
