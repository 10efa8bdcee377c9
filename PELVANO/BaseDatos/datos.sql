-- PELVANO: seed that signing in needs (load after esquema.sql). Administrator: user 1000,
-- password admin123 (bcrypt), profile 1 "Administrador" with every right that has a screen:
-- no Ingresar on the audit page and the asset grids (18, 21-32), no edit or delete on activos (19).
SET NAMES utf8mb4;

INSERT INTO status_inventario (id, nombre, comentario) VALUES
(1,'Asignado','Activo asignado, pendiente de aceptar'),
(2,'Aceptado','Activo aceptado por el colaborador'),
(3,'Rechazado','Asignación rechazada por el colaborador'),
(4,'Transferencia en tránsito','Transferencia enviada, pendiente de aceptar'),
(5,'Transferencia rechazada','Transferencia rechazada por el destinatario'),
(8,'Baja rechazada','Solicitud de baja rechazada'),
(9,'Baja en tránsito','Solicitud de baja pendiente de autorizar'),
(10,'Baja','Baja autorizada'),
(11,'Cancelado','Proceso cancelado');

INSERT INTO tipos_internos (id_tipo, nom_tipo) VALUES (1,'Usuario'),(2,'Perfil');

INSERT INTO periodo_extra (id_extra, tipo_colaborador) VALUES (1,'Planta'),(2,'Eventual');

INSERT INTO persona (persona_id, paterno, materno, nombre, clave_interna, password, email, estado) VALUES
(1,'Administrador','','Sistema',1000,'$2a$10$5J2V9H4XPESM1vNmfVbWBeUw1FSjaGYJY73CmmeyuL8BRM6nxxb4.','admin@empresa.example',1);

INSERT INTO perfiles (idPerfiles, nombre, descripcion, status, us_alta) VALUES
(1,'Administrador','Todos los permisos',1,1);

INSERT INTO usuariosperfiles (idUsuariosPerfiles, idUsuarios, idPerfiles, us_alta) VALUES (1,1,1,1);

INSERT INTO recursos (idRecursos, id_recurso_padre, nombre, url, icono, orden, arrow, tipo_recurso, status) VALUES
(1,0,'Catálogos','','<i class=''mdi mdi-folder''></i>',1,1,1,1),
(2,0,'Activos','','<i class=''mdi mdi-laptop''></i>',2,1,1,1),
(3,0,'Administración','','<i class=''mdi mdi-settings''></i>',3,1,1,1),
(4,3,'Permisos (edición)','/Catalogos/V1/permisos/4','',4,0,2,1),
(5,1,'Puestos','/Catalogos/V1/puestos/8','',5,0,1,1),
(6,1,'Áreas','/Catalogos/V1/area/6','',6,0,1,1),
(7,1,'Departamentos','/Catalogos/V1/departamento/7','',7,0,1,1),
(8,3,'Perfiles','/Catalogos/V1/perfiles/8','',8,0,1,1),
(9,3,'Colaboradores','/Catalogos/V1/usuarios/9','',9,0,1,1),
(10,1,'Ubicaciones de activos','/Catalogos/V1/ubicacion_activos/10','',10,0,1,1),
(11,1,'Categorías','/Catalogos/V1/categorias/11','',11,0,1,1),
(12,1,'Motivos','/Catalogos/V1/motivos/12','',12,0,1,1),
(13,1,'Notificaciones','/Catalogos/V1/notificaciones/13','',13,0,1,1),
(14,1,'Autorizadores','/Catalogos/V1/autorizadores/14','',14,0,1,1),
(15,1,'Dictaminadores','/Catalogos/V1/dictaminadores/15','',15,0,1,1),
(16,1,'Sucursales','/Catalogos/V1/sucursales/9','',16,0,1,1),
(18,2,'Auditoría de activos','/Catalogos/V1/auditoria_activos/18','',18,0,1,1),
(19,2,'Activos','/Catalogos/V1/activos/19','',19,0,1,1),
(20,3,'Permisos','/Catalogos/V1/permisos/20','',20,0,1,1),
(21,2,'Mis activos','/Catalogos/V1/misactivos/21','',21,0,1,1),
(22,2,'Activos asignados','/Catalogos/V1/activosasignados/22','',22,0,1,1),
(23,2,'Transferencias de entrada','/Catalogos/V1/transferencias_entrada/23','',23,0,1,1),
(24,2,'Transferencias rechazadas','/Catalogos/V1/tranasferencia_rechazada/24','',24,0,1,1),
(25,2,'Transferencias de salida','/Catalogos/V1/transferencia_salida/25','',25,0,1,1),
(26,2,'Asignaciones rechazadas','/Catalogos/V1/rechazados/26','',26,0,1,1),
(27,2,'Bajas por autorizar','/Catalogos/V1/autorizar/27','',27,0,1,1),
(28,2,'Bajas en tránsito','/Catalogos/V1/bajas_transito/28','',28,0,1,1),
(29,2,'Bajas rechazadas','/Catalogos/V1/bajas_rechazadas/29','',29,0,1,1),
(30,2,'Altas en tránsito','/Catalogos/V1/alta_transito/30','',30,0,1,1),
(31,2,'Activos de mis colaboradores','/Catalogos/V1/misactivos_colaborador/31','',31,0,1,1),
(32,2,'Mis bajas','/Catalogos/V1/misbajas/32','',32,0,1,1),
(36,1,'Departamentos por locación','/Catalogos/V1/departamentosxlocacion/36','',36,0,1,1),
(38,3,'Visitas','/Catalogos/V1/visitas/38','',38,0,1,1);

INSERT INTO perfilesrecursos (tipo_asignacion, id_referencia, idRecursos, consultar, agregar, editar, eliminar, denegar, status)
SELECT 2, 1, idRecursos, 1, IF(idRecursos = 18 OR idRecursos BETWEEN 21 AND 32, 0, 1), IF(idRecursos = 19, 0, 1), IF(idRecursos = 19, 0, 1), 0, 1
FROM recursos ORDER BY idRecursos;
