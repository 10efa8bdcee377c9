/*
 * Handles sign-in. The login page receives a key from Encrypt.Token, and the client sends the
 * password encrypted with it. Access decrypts the password, re-encrypts it with a fixed key for
 * the lookup query, then verifies it against the stored BCrypt hash. On success it writes the
 * user, profile and login name to the session and returns a menu object extended with account
 * fields. Failures return a one-element array holding status 0 and a message. Two static helpers
 * hash a password with PBKDF2 or MD5.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Caching.Memory;
using System.Text;
using System.Security.Cryptography;
using PELVANO.Clases;
using System.Collections.Generic;


namespace PELVANO.Controllers
{
    public class LoginController : Controller
    {

        public ActionResult Index()
        {
            // The view receives the key the browser uses to encrypt the password; Access calls
            // Encrypt.Token again to decrypt, so both calls must produce the same key.
            ViewBag.key = Encrypt.Token();
            return View();
        }

       


        public IActionResult Access([FromBody] dynamic datos)
        {


            ClassGetSelect selectData = new ClassGetSelect();
            ClassMetodos metodos = new ClassMetodos();
            ClassMenu classMenu = new ClassMenu();
            string usuario = datos["usuario"];
            string clave_encrip = datos["password"];
            var tokenAPI = Encrypt.Token();

            // The plain password recovered here feeds both the re-encrypted query parameter and
            // the BCrypt check below.
            string clave_encrip2 = Encrypt.DecriptedAES(tokenAPI, clave_encrip);
            var claveSend = Encrypt.EncryptString(clave_encrip2, "ENCRYPTION_KEY_PLACEHOLDER");


            

            string datosConsulta = selectData.Select("usuarioslogincpasss");
            var jsonSend = new JObject();
            jsonSend.Add("@usuario", usuario);
            jsonSend.Add("@password", claveSend);
            dynamic resultados = metodos.Consulta(datosConsulta, jsonSend);


            // A status of zero or less means the query layer reported a failure, and its whole
            // result goes back to the client unchanged.
            if (int.Parse(resultados["status"].ToString()) > 0)
            {

                var login = new JArray();
                var msgError = new JObject();
                var datosCuenta = (JArray)resultados["info"];
                int total = datosCuenta.Count;
                int idU = 0;
                String usuarioo = "";
                String nombreUsuario = "";
                String perfil = "";
                String imagen = "";
                int idPerfil = 0;

                Boolean claveDecript = false;

                if (total > 0)
                {
                    // Each pass overwrites the account fields and the verification flag, so with
                    // several rows only the last one decides the login and the session values.
                    for (int j = 0; j < total; j++)
                    {

                        idU = Convert.ToInt32(datosCuenta[j]["id_usuario"]);
                        usuarioo = datosCuenta[j]["usuario"].ToString();
                        idPerfil = Convert.ToInt32(datosCuenta[j]["idPerfiles"]);
                        nombreUsuario = datosCuenta[j]["nombre"].ToString();
                        perfil = datosCuenta[j]["nom_perfil"].ToString();
                        imagen  = datosCuenta[j]["imagen"].ToString();

                        claveDecript = BCrypt.Net.BCrypt.Verify(clave_encrip2, datosCuenta[j]["password"].ToString());

                    }

                    if (claveDecript)
                    {
                        // These session values are written only after the hash check has passed.
                        HttpContext.Session.SetString("USERID", idU.ToString());//id del usuario
                        HttpContext.Session.SetString("PERFILID", idPerfil.ToString());//id del perfil
                        HttpContext.Session.SetString("clave_interna",usuarioo);//Nombre con el que lo dieron de alta en el catalogo de usuarios
                        // The menu built for the profile becomes the response body, with the
                        // account fields added to it.
                        var salida = classMenu.MenuHTML(idPerfil,1);
                        salida.Add("usuario", usuario);
                        salida.Add("id_usuario", idU);
                        salida.Add("nombre", nombreUsuario);
                        salida.Add("nom_perfil", perfil);
                        salida.Add("imagen", imagen);
                        return new JsonResult(salida);
                    }
                    else
                    {

                        msgError.Add("status", 0);
                        msgError.Add("msg", "el nombre de usuario y/o contraseña no coinciden");
                        login.Add(msgError);
                        return new JsonResult(login);
                    }
                }
                else
                {
                    msgError.Add("status", 0);
                    msgError.Add("msg", "No se encuntra el usuario");
                    login.Add(msgError);
                    return new JsonResult(login);
                }




            }
            else
            {

                return new JsonResult(resultados);
            }






        }



        public static string HashPasswordUsingPBKDF2(string password)
        {
            // A random 32-byte salt is generated here, and a 20-byte key is then derived with
            // 10000 iterations. The result is Base64 salt, a pipe, then Base64 key, so a check
            // must split on the pipe and rederive with the same salt and count.
            Rfc2898DeriveBytes algorithm = new Rfc2898DeriveBytes(password, 32);
            algorithm.IterationCount = 10000;

            byte[] key = algorithm.GetBytes(20);

            byte[] salt = algorithm.Salt;
            return Convert.ToBase64String(salt) + '|' + Convert.ToBase64String(key);
        }


        public static string HashPasswordUsingMD5(string password)
        {
            // The input is encoded as ASCII, so every character outside it hashes as '?'. Each of
            // the 16 hash bytes becomes two uppercase hex digits, giving a 32-character string.
            using (MD5 md5Hash = MD5.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(password));
                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("X2"));
                }
                return builder.ToString();
            }

        }


    }






}
