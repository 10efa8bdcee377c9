/*
 * Logs in through /Login/Access with a password encrypted by Encrypt.EncryptString under
 * Encrypt.Token(), as the login form sends it, and checks that a session exists only after a
 * successful login. The same HttpClient is reused for the Catalogs call, so any cookie set by the
 * login carries over to it.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class SesionTests
    {
        private readonly Fabrica fabrica;

        public SesionTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        [Fact]
        public async Task Access_con_la_contraseña_correcta_da_el_menu_y_la_sesion()
        {
            // CreateClient is used instead of fabrica.Entrar because the login itself is under
            // test.
            HttpClient cliente = fabrica.CreateClient();
            JToken respuesta = await Fabrica.Post(cliente, "/Login/Access", new { usuario = "1000", password = Encrypt.EncryptString("admin123", Encrypt.Token()) });

            Assert.Equal(1, (int)respuesta["status"]);
            // info holds the menu HTML built from the user's rights, including the link to the
            // perfiles catalog.
            Assert.Contains("href='/Catalogos/V1/perfiles/8'", (string)respuesta["info"]);
            Assert.Contains("id='sidebarnav'", (string)respuesta["info"]);
            Assert.Equal(1, (int)respuesta["id_usuario"]);
            JToken catalogo = await Fabrica.Post(cliente, "/catalogos/Catalogs", new { recurso = "perfiles", id = 8 });
            Assert.Equal(1, (int)catalogo["status"]);
        }

        [Theory]
        [InlineData("1000", "otra", "el nombre de usuario y/o contraseña no coinciden")]
        [InlineData("9999", "admin123", "No se encuntra el usuario")]
        public async Task Access_rechaza_contraseña_y_usuario_equivocados(string usuario, string password, string mensaje)
        {
            HttpClient cliente = fabrica.CreateClient();
            JToken respuesta = await Fabrica.Post(cliente, "/Login/Access", new { usuario, password = Encrypt.EncryptString(password, Encrypt.Token()) });
            //Sin entrar no queda sesion, asi que Catalogs no responde
            HttpResponseMessage catalogo = await cliente.PostAsync("/catalogos/Catalogs", new StringContent("{\"recurso\":\"perfiles\",\"id\":8}", Encoding.UTF8, "application/json"));

            // A refused login replies with an array whose first item holds status and msg, unlike
            // the object returned on success. The message is compared verbatim.
            Assert.Equal(0, (int)respuesta[0]["status"]);
            Assert.Equal(mensaje, (string)respuesta[0]["msg"]);
            Assert.False(catalogo.IsSuccessStatusCode);
        }
    }
}
