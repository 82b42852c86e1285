namespace DorleDor
{
    partial class frmCleverIntelekSCA2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCleverIntelekSCA2));
            this.btnCerrar = new System.Windows.Forms.Button();
            this.lblModoOperacionTag = new System.Windows.Forms.Label();
            this.lblModoOperacion = new System.Windows.Forms.Label();
            this.lblEventoFecha = new System.Windows.Forms.Label();
            this.lblModoEvento = new System.Windows.Forms.Label();
            this.btnResetearDispositivo = new System.Windows.Forms.Button();
            this.btnSincNovedadesLB = new System.Windows.Forms.Button();
            this.btnControlador_Relay1 = new System.Windows.Forms.Button();
            this.btnControlador_Relay2 = new System.Windows.Forms.Button();
            this.gbControladores = new System.Windows.Forms.GroupBox();
            this.dgvControladores = new System.Windows.Forms.DataGridView();
            this.dgvControladores_Id_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Id_Controlador = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Controlador = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_NroSerie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_NroNodo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Handle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Puerto_Host = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Timeout_Envio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Timeout_Recepcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Timeout_EnvioKA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Cant_ReintKA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Cred_Tipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Flag_Ent_Huella = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvControladores_Sal_Huella = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvControladores_Flag_Valida_API_Externa = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvControladores_API_Externa_Tipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvControladores_Flag_HayPing = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvControladores_Fecha_Conexion_Perdida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnControladorEstado_Panico = new System.Windows.Forms.Button();
            this.btnControladorEstado_Liberado = new System.Windows.Forms.Button();
            this.btnControladorEstado_Normal = new System.Windows.Forms.Button();
            this.lblControladores_Acciones = new System.Windows.Forms.Label();
            this.gbAccesos = new System.Windows.Forms.GroupBox();
            this.btnAcceso_Relay2 = new System.Windows.Forms.Button();
            this.btnAcceso_Relay1 = new System.Windows.Forms.Button();
            this.lblAcceso_Acciones = new System.Windows.Forms.Label();
            this.btnAccesoEstado_Panico = new System.Windows.Forms.Button();
            this.btnAccesoEstado_Liberado = new System.Windows.Forms.Button();
            this.btnAccesoEstado_Normal = new System.Windows.Forms.Button();
            this.dgvAccesos = new System.Windows.Forms.DataGridView();
            this.dgvAccesos_Id_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_CantControladores = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_CantControladores_Conectados = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbGlobal = new System.Windows.Forms.GroupBox();
            this.btnGlobalEstado_Panico = new System.Windows.Forms.Button();
            this.btnGlobalEstado_Liberado = new System.Windows.Forms.Button();
            this.btnGlobalEstado_Normal = new System.Windows.Forms.Button();
            this.lblGlobal_Acciones = new System.Windows.Forms.Label();
            this.gbControladores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvControladores)).BeginInit();
            this.gbAccesos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccesos)).BeginInit();
            this.gbGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCerrar
            // 
            this.btnCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCerrar.Location = new System.Drawing.Point(934, 595);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(122, 33);
            this.btnCerrar.TabIndex = 1;
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.UseVisualStyleBackColor = true;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // lblModoOperacionTag
            // 
            this.lblModoOperacionTag.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblModoOperacionTag.AutoSize = true;
            this.lblModoOperacionTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModoOperacionTag.ForeColor = System.Drawing.Color.Black;
            this.lblModoOperacionTag.Location = new System.Drawing.Point(14, 6);
            this.lblModoOperacionTag.Name = "lblModoOperacionTag";
            this.lblModoOperacionTag.Size = new System.Drawing.Size(207, 25);
            this.lblModoOperacionTag.TabIndex = 7;
            this.lblModoOperacionTag.Text = "Modo de Operación:";
            this.lblModoOperacionTag.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblModoOperacion
            // 
            this.lblModoOperacion.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblModoOperacion.AutoSize = true;
            this.lblModoOperacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModoOperacion.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblModoOperacion.Location = new System.Drawing.Point(237, 6);
            this.lblModoOperacion.Name = "lblModoOperacion";
            this.lblModoOperacion.Size = new System.Drawing.Size(108, 25);
            this.lblModoOperacion.TabIndex = 8;
            this.lblModoOperacion.Text = "NORMAL";
            this.lblModoOperacion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEventoFecha
            // 
            this.lblEventoFecha.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblEventoFecha.AutoSize = true;
            this.lblEventoFecha.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEventoFecha.ForeColor = System.Drawing.Color.Black;
            this.lblEventoFecha.Location = new System.Drawing.Point(875, 6);
            this.lblEventoFecha.Name = "lblEventoFecha";
            this.lblEventoFecha.Size = new System.Drawing.Size(182, 25);
            this.lblEventoFecha.TabIndex = 10;
            this.lblEventoFecha.Text = "01-01-1900 23:00";
            this.lblEventoFecha.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEventoFecha.Visible = false;
            // 
            // lblModoEvento
            // 
            this.lblModoEvento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblModoEvento.AutoSize = true;
            this.lblModoEvento.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModoEvento.ForeColor = System.Drawing.Color.Black;
            this.lblModoEvento.Location = new System.Drawing.Point(652, 6);
            this.lblModoEvento.Name = "lblModoEvento";
            this.lblModoEvento.Size = new System.Drawing.Size(195, 25);
            this.lblModoEvento.TabIndex = 9;
            this.lblModoEvento.Text = "Control del Evento:";
            this.lblModoEvento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblModoEvento.Visible = false;
            // 
            // btnResetearDispositivo
            // 
            this.btnResetearDispositivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetearDispositivo.Location = new System.Drawing.Point(793, 595);
            this.btnResetearDispositivo.Name = "btnResetearDispositivo";
            this.btnResetearDispositivo.Size = new System.Drawing.Size(122, 33);
            this.btnResetearDispositivo.TabIndex = 13;
            this.btnResetearDispositivo.Text = "Resetear Placas";
            this.btnResetearDispositivo.UseVisualStyleBackColor = true;
            this.btnResetearDispositivo.Click += new System.EventHandler(this.btnResetearDispositivo_Click);
            // 
            // btnSincNovedadesLB
            // 
            this.btnSincNovedadesLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSincNovedadesLB.Location = new System.Drawing.Point(665, 595);
            this.btnSincNovedadesLB.Name = "btnSincNovedadesLB";
            this.btnSincNovedadesLB.Size = new System.Drawing.Size(122, 33);
            this.btnSincNovedadesLB.TabIndex = 14;
            this.btnSincNovedadesLB.Text = "Sincr. Novedades L.B.";
            this.btnSincNovedadesLB.UseVisualStyleBackColor = true;
            this.btnSincNovedadesLB.Click += new System.EventHandler(this.btnSincNovedadesLB_Click);
            // 
            // btnControlador_Relay1
            // 
            this.btnControlador_Relay1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControlador_Relay1.Location = new System.Drawing.Point(675, 265);
            this.btnControlador_Relay1.Name = "btnControlador_Relay1";
            this.btnControlador_Relay1.Size = new System.Drawing.Size(122, 33);
            this.btnControlador_Relay1.TabIndex = 15;
            this.btnControlador_Relay1.Text = "Relay_1";
            this.btnControlador_Relay1.UseVisualStyleBackColor = true;
            this.btnControlador_Relay1.Click += new System.EventHandler(this.btnRelay1_Click);
            // 
            // btnControlador_Relay2
            // 
            this.btnControlador_Relay2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControlador_Relay2.Location = new System.Drawing.Point(803, 265);
            this.btnControlador_Relay2.Name = "btnControlador_Relay2";
            this.btnControlador_Relay2.Size = new System.Drawing.Size(122, 33);
            this.btnControlador_Relay2.TabIndex = 16;
            this.btnControlador_Relay2.Text = "Relay_2";
            this.btnControlador_Relay2.UseVisualStyleBackColor = true;
            this.btnControlador_Relay2.Click += new System.EventHandler(this.btnRelay2_Click);
            // 
            // gbControladores
            // 
            this.gbControladores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbControladores.Controls.Add(this.dgvControladores);
            this.gbControladores.Controls.Add(this.btnControlador_Relay2);
            this.gbControladores.Controls.Add(this.btnControladorEstado_Panico);
            this.gbControladores.Controls.Add(this.btnControlador_Relay1);
            this.gbControladores.Controls.Add(this.btnControladorEstado_Liberado);
            this.gbControladores.Controls.Add(this.btnControladorEstado_Normal);
            this.gbControladores.Controls.Add(this.lblControladores_Acciones);
            this.gbControladores.Location = new System.Drawing.Point(16, 280);
            this.gbControladores.Name = "gbControladores";
            this.gbControladores.Size = new System.Drawing.Size(1041, 304);
            this.gbControladores.TabIndex = 17;
            this.gbControladores.TabStop = false;
            this.gbControladores.Text = "Controladores";
            // 
            // dgvControladores
            // 
            this.dgvControladores.AllowUserToAddRows = false;
            this.dgvControladores.AllowUserToDeleteRows = false;
            this.dgvControladores.AllowUserToResizeColumns = false;
            this.dgvControladores.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvControladores.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvControladores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvControladores.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvControladores.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvControladores.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvControladores_Id_Acceso,
            this.dgvControladores_Acceso,
            this.dgvControladores_Id_Controlador,
            this.dgvControladores_Controlador,
            this.dgvControladores_IP,
            this.dgvControladores_NroSerie,
            this.dgvControladores_NroNodo,
            this.dgvControladores_Handle,
            this.dgvControladores_Puerto_Host,
            this.dgvControladores_Timeout_Envio,
            this.dgvControladores_Timeout_Recepcion,
            this.dgvControladores_Timeout_EnvioKA,
            this.dgvControladores_Cant_ReintKA,
            this.dgvControladores_Cred_Tipo,
            this.dgvControladores_Flag_Ent_Huella,
            this.dgvControladores_Sal_Huella,
            this.dgvControladores_Flag_Valida_API_Externa,
            this.dgvControladores_API_Externa_Tipo,
            this.dgvControladores_Flag_HayPing,
            this.dgvControladores_Fecha_Conexion_Perdida});
            this.dgvControladores.Location = new System.Drawing.Point(11, 19);
            this.dgvControladores.MultiSelect = false;
            this.dgvControladores.Name = "dgvControladores";
            this.dgvControladores.ReadOnly = true;
            this.dgvControladores.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvControladores.Size = new System.Drawing.Size(1024, 240);
            this.dgvControladores.TabIndex = 24;
            // 
            // dgvControladores_Id_Acceso
            // 
            this.dgvControladores_Id_Acceso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Id_Acceso.FillWeight = 110.6887F;
            this.dgvControladores_Id_Acceso.HeaderText = "Id_Acceso";
            this.dgvControladores_Id_Acceso.MaxInputLength = 10;
            this.dgvControladores_Id_Acceso.Name = "dgvControladores_Id_Acceso";
            this.dgvControladores_Id_Acceso.ReadOnly = true;
            this.dgvControladores_Id_Acceso.Width = 83;
            // 
            // dgvControladores_Acceso
            // 
            this.dgvControladores_Acceso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Acceso.FillWeight = 110.6887F;
            this.dgvControladores_Acceso.HeaderText = "Acceso";
            this.dgvControladores_Acceso.MaxInputLength = 100;
            this.dgvControladores_Acceso.Name = "dgvControladores_Acceso";
            this.dgvControladores_Acceso.ReadOnly = true;
            this.dgvControladores_Acceso.Width = 68;
            // 
            // dgvControladores_Id_Controlador
            // 
            this.dgvControladores_Id_Controlador.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Id_Controlador.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvControladores_Id_Controlador.HeaderText = "Id_Controlador";
            this.dgvControladores_Id_Controlador.MaxInputLength = 10;
            this.dgvControladores_Id_Controlador.Name = "dgvControladores_Id_Controlador";
            this.dgvControladores_Id_Controlador.ReadOnly = true;
            this.dgvControladores_Id_Controlador.Width = 101;
            // 
            // dgvControladores_Controlador
            // 
            this.dgvControladores_Controlador.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Controlador.FillWeight = 110.6887F;
            this.dgvControladores_Controlador.HeaderText = "Controlador";
            this.dgvControladores_Controlador.MaxInputLength = 100;
            this.dgvControladores_Controlador.Name = "dgvControladores_Controlador";
            this.dgvControladores_Controlador.ReadOnly = true;
            this.dgvControladores_Controlador.Width = 86;
            // 
            // dgvControladores_IP
            // 
            this.dgvControladores_IP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgvControladores_IP.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvControladores_IP.HeaderText = "IP";
            this.dgvControladores_IP.MaxInputLength = 16;
            this.dgvControladores_IP.Name = "dgvControladores_IP";
            this.dgvControladores_IP.ReadOnly = true;
            this.dgvControladores_IP.Width = 42;
            // 
            // dgvControladores_NroSerie
            // 
            this.dgvControladores_NroSerie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_NroSerie.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvControladores_NroSerie.HeaderText = "NroSerie";
            this.dgvControladores_NroSerie.MaxInputLength = 30;
            this.dgvControladores_NroSerie.Name = "dgvControladores_NroSerie";
            this.dgvControladores_NroSerie.ReadOnly = true;
            this.dgvControladores_NroSerie.Width = 73;
            // 
            // dgvControladores_NroNodo
            // 
            this.dgvControladores_NroNodo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_NroNodo.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvControladores_NroNodo.HeaderText = "NroNodo";
            this.dgvControladores_NroNodo.MaxInputLength = 3;
            this.dgvControladores_NroNodo.Name = "dgvControladores_NroNodo";
            this.dgvControladores_NroNodo.ReadOnly = true;
            this.dgvControladores_NroNodo.Width = 75;
            // 
            // dgvControladores_Handle
            // 
            this.dgvControladores_Handle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Handle.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvControladores_Handle.HeaderText = "Handle";
            this.dgvControladores_Handle.MaxInputLength = 3;
            this.dgvControladores_Handle.Name = "dgvControladores_Handle";
            this.dgvControladores_Handle.ReadOnly = true;
            this.dgvControladores_Handle.Width = 66;
            // 
            // dgvControladores_Puerto_Host
            // 
            this.dgvControladores_Puerto_Host.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Puerto_Host.FillWeight = 110.6887F;
            this.dgvControladores_Puerto_Host.HeaderText = "Puerto Host";
            this.dgvControladores_Puerto_Host.MaxInputLength = 6;
            this.dgvControladores_Puerto_Host.Name = "dgvControladores_Puerto_Host";
            this.dgvControladores_Puerto_Host.ReadOnly = true;
            this.dgvControladores_Puerto_Host.Width = 81;
            // 
            // dgvControladores_Timeout_Envio
            // 
            this.dgvControladores_Timeout_Envio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Timeout_Envio.FillWeight = 110.6887F;
            this.dgvControladores_Timeout_Envio.HeaderText = "Timeout Envio";
            this.dgvControladores_Timeout_Envio.MaxInputLength = 6;
            this.dgvControladores_Timeout_Envio.Name = "dgvControladores_Timeout_Envio";
            this.dgvControladores_Timeout_Envio.ReadOnly = true;
            this.dgvControladores_Timeout_Envio.Width = 92;
            // 
            // dgvControladores_Timeout_Recepcion
            // 
            this.dgvControladores_Timeout_Recepcion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Timeout_Recepcion.FillWeight = 110.6887F;
            this.dgvControladores_Timeout_Recepcion.HeaderText = "Timeout Recepcion";
            this.dgvControladores_Timeout_Recepcion.MaxInputLength = 6;
            this.dgvControladores_Timeout_Recepcion.Name = "dgvControladores_Timeout_Recepcion";
            this.dgvControladores_Timeout_Recepcion.ReadOnly = true;
            this.dgvControladores_Timeout_Recepcion.Width = 114;
            // 
            // dgvControladores_Timeout_EnvioKA
            // 
            this.dgvControladores_Timeout_EnvioKA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Timeout_EnvioKA.FillWeight = 110.6887F;
            this.dgvControladores_Timeout_EnvioKA.HeaderText = "Timeout Envio Keep Alive";
            this.dgvControladores_Timeout_EnvioKA.MaxInputLength = 6;
            this.dgvControladores_Timeout_EnvioKA.Name = "dgvControladores_Timeout_EnvioKA";
            this.dgvControladores_Timeout_EnvioKA.ReadOnly = true;
            this.dgvControladores_Timeout_EnvioKA.Width = 120;
            // 
            // dgvControladores_Cant_ReintKA
            // 
            this.dgvControladores_Cant_ReintKA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Cant_ReintKA.FillWeight = 110.6887F;
            this.dgvControladores_Cant_ReintKA.HeaderText = "Cant Reintentos Keep Alive";
            this.dgvControladores_Cant_ReintKA.MaxInputLength = 3;
            this.dgvControladores_Cant_ReintKA.Name = "dgvControladores_Cant_ReintKA";
            this.dgvControladores_Cant_ReintKA.ReadOnly = true;
            this.dgvControladores_Cant_ReintKA.Width = 127;
            // 
            // dgvControladores_Cred_Tipo
            // 
            this.dgvControladores_Cred_Tipo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Cred_Tipo.FillWeight = 110.6887F;
            this.dgvControladores_Cred_Tipo.HeaderText = "Tipo Credencial";
            this.dgvControladores_Cred_Tipo.MaxInputLength = 3;
            this.dgvControladores_Cred_Tipo.Name = "dgvControladores_Cred_Tipo";
            this.dgvControladores_Cred_Tipo.ReadOnly = true;
            this.dgvControladores_Cred_Tipo.Width = 97;
            // 
            // dgvControladores_Flag_Ent_Huella
            // 
            this.dgvControladores_Flag_Ent_Huella.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Flag_Ent_Huella.FalseValue = "";
            this.dgvControladores_Flag_Ent_Huella.FillWeight = 110.6887F;
            this.dgvControladores_Flag_Ent_Huella.HeaderText = "Huella Entrada";
            this.dgvControladores_Flag_Ent_Huella.Name = "dgvControladores_Flag_Ent_Huella";
            this.dgvControladores_Flag_Ent_Huella.ReadOnly = true;
            this.dgvControladores_Flag_Ent_Huella.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvControladores_Flag_Ent_Huella.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvControladores_Flag_Ent_Huella.TrueValue = "";
            this.dgvControladores_Flag_Ent_Huella.Width = 94;
            // 
            // dgvControladores_Sal_Huella
            // 
            this.dgvControladores_Sal_Huella.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Sal_Huella.HeaderText = "Huella Salida";
            this.dgvControladores_Sal_Huella.Name = "dgvControladores_Sal_Huella";
            this.dgvControladores_Sal_Huella.ReadOnly = true;
            this.dgvControladores_Sal_Huella.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvControladores_Sal_Huella.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvControladores_Sal_Huella.Width = 87;
            // 
            // dgvControladores_Flag_Valida_API_Externa
            // 
            this.dgvControladores_Flag_Valida_API_Externa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Flag_Valida_API_Externa.HeaderText = "Valida en API Externa";
            this.dgvControladores_Flag_Valida_API_Externa.Name = "dgvControladores_Flag_Valida_API_Externa";
            this.dgvControladores_Flag_Valida_API_Externa.ReadOnly = true;
            this.dgvControladores_Flag_Valida_API_Externa.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvControladores_Flag_Valida_API_Externa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvControladores_Flag_Valida_API_Externa.Width = 91;
            // 
            // dgvControladores_API_Externa_Tipo
            // 
            this.dgvControladores_API_Externa_Tipo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_API_Externa_Tipo.FillWeight = 42.30139F;
            this.dgvControladores_API_Externa_Tipo.HeaderText = "Tipo API Externa";
            this.dgvControladores_API_Externa_Tipo.MaxInputLength = 3;
            this.dgvControladores_API_Externa_Tipo.Name = "dgvControladores_API_Externa_Tipo";
            this.dgvControladores_API_Externa_Tipo.ReadOnly = true;
            this.dgvControladores_API_Externa_Tipo.Width = 103;
            // 
            // dgvControladores_Flag_HayPing
            // 
            this.dgvControladores_Flag_HayPing.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dgvControladores_Flag_HayPing.HeaderText = "Flag_HayPing";
            this.dgvControladores_Flag_HayPing.Name = "dgvControladores_Flag_HayPing";
            this.dgvControladores_Flag_HayPing.ReadOnly = true;
            this.dgvControladores_Flag_HayPing.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvControladores_Flag_HayPing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvControladores_Flag_HayPing.Width = 98;
            // 
            // dgvControladores_Fecha_Conexion_Perdida
            // 
            this.dgvControladores_Fecha_Conexion_Perdida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Fecha_Conexion_Perdida.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgvControladores_Fecha_Conexion_Perdida.HeaderText = "Fecha_Conexion_Perdida";
            this.dgvControladores_Fecha_Conexion_Perdida.MaxInputLength = 17;
            this.dgvControladores_Fecha_Conexion_Perdida.Name = "dgvControladores_Fecha_Conexion_Perdida";
            this.dgvControladores_Fecha_Conexion_Perdida.ReadOnly = true;
            this.dgvControladores_Fecha_Conexion_Perdida.Width = 154;
            // 
            // btnControladorEstado_Panico
            // 
            this.btnControladorEstado_Panico.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControladorEstado_Panico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnControladorEstado_Panico.Image = global::DorleDor.Properties.Resources.icono_estado_panico;
            this.btnControladorEstado_Panico.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControladorEstado_Panico.Location = new System.Drawing.Point(547, 265);
            this.btnControladorEstado_Panico.Name = "btnControladorEstado_Panico";
            this.btnControladorEstado_Panico.Size = new System.Drawing.Size(122, 33);
            this.btnControladorEstado_Panico.TabIndex = 20;
            this.btnControladorEstado_Panico.Text = "Panico";
            this.btnControladorEstado_Panico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnControladorEstado_Panico.UseVisualStyleBackColor = true;
            this.btnControladorEstado_Panico.Visible = false;
            // 
            // btnControladorEstado_Liberado
            // 
            this.btnControladorEstado_Liberado.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControladorEstado_Liberado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnControladorEstado_Liberado.Image = global::DorleDor.Properties.Resources.icono_estado_liberado;
            this.btnControladorEstado_Liberado.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControladorEstado_Liberado.Location = new System.Drawing.Point(419, 265);
            this.btnControladorEstado_Liberado.Name = "btnControladorEstado_Liberado";
            this.btnControladorEstado_Liberado.Size = new System.Drawing.Size(122, 33);
            this.btnControladorEstado_Liberado.TabIndex = 21;
            this.btnControladorEstado_Liberado.Text = "Liberado";
            this.btnControladorEstado_Liberado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnControladorEstado_Liberado.UseVisualStyleBackColor = true;
            this.btnControladorEstado_Liberado.Visible = false;
            // 
            // btnControladorEstado_Normal
            // 
            this.btnControladorEstado_Normal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControladorEstado_Normal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnControladorEstado_Normal.Image = global::DorleDor.Properties.Resources.icono_estado_normal;
            this.btnControladorEstado_Normal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControladorEstado_Normal.Location = new System.Drawing.Point(291, 265);
            this.btnControladorEstado_Normal.Name = "btnControladorEstado_Normal";
            this.btnControladorEstado_Normal.Size = new System.Drawing.Size(122, 33);
            this.btnControladorEstado_Normal.TabIndex = 22;
            this.btnControladorEstado_Normal.Text = "Normal";
            this.btnControladorEstado_Normal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnControladorEstado_Normal.UseVisualStyleBackColor = true;
            this.btnControladorEstado_Normal.Visible = false;
            // 
            // lblControladores_Acciones
            // 
            this.lblControladores_Acciones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblControladores_Acciones.AutoSize = true;
            this.lblControladores_Acciones.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblControladores_Acciones.Location = new System.Drawing.Point(10, 269);
            this.lblControladores_Acciones.Name = "lblControladores_Acciones";
            this.lblControladores_Acciones.Size = new System.Drawing.Size(275, 16);
            this.lblControladores_Acciones.TabIndex = 23;
            this.lblControladores_Acciones.Text = "Acciones sobre el controlador seleccionado:";
            // 
            // gbAccesos
            // 
            this.gbAccesos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAccesos.Controls.Add(this.btnAcceso_Relay2);
            this.gbAccesos.Controls.Add(this.btnAcceso_Relay1);
            this.gbAccesos.Controls.Add(this.lblAcceso_Acciones);
            this.gbAccesos.Controls.Add(this.btnAccesoEstado_Panico);
            this.gbAccesos.Controls.Add(this.btnAccesoEstado_Liberado);
            this.gbAccesos.Controls.Add(this.btnAccesoEstado_Normal);
            this.gbAccesos.Controls.Add(this.dgvAccesos);
            this.gbAccesos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbAccesos.Location = new System.Drawing.Point(16, 128);
            this.gbAccesos.Name = "gbAccesos";
            this.gbAccesos.Size = new System.Drawing.Size(1041, 146);
            this.gbAccesos.TabIndex = 18;
            this.gbAccesos.TabStop = false;
            this.gbAccesos.Text = "Accesos";
            // 
            // btnAcceso_Relay2
            // 
            this.btnAcceso_Relay2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAcceso_Relay2.Location = new System.Drawing.Point(595, 83);
            this.btnAcceso_Relay2.Name = "btnAcceso_Relay2";
            this.btnAcceso_Relay2.Size = new System.Drawing.Size(122, 33);
            this.btnAcceso_Relay2.TabIndex = 20;
            this.btnAcceso_Relay2.Text = "Relay_2";
            this.btnAcceso_Relay2.UseVisualStyleBackColor = true;
            this.btnAcceso_Relay2.Click += new System.EventHandler(this.btnAcceso_Relay2_Click);
            // 
            // btnAcceso_Relay1
            // 
            this.btnAcceso_Relay1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAcceso_Relay1.Location = new System.Drawing.Point(467, 83);
            this.btnAcceso_Relay1.Name = "btnAcceso_Relay1";
            this.btnAcceso_Relay1.Size = new System.Drawing.Size(122, 33);
            this.btnAcceso_Relay1.TabIndex = 19;
            this.btnAcceso_Relay1.Text = "Relay_1";
            this.btnAcceso_Relay1.UseVisualStyleBackColor = true;
            this.btnAcceso_Relay1.Click += new System.EventHandler(this.btnAcceso_Relay1_Click);
            // 
            // lblAcceso_Acciones
            // 
            this.lblAcceso_Acciones.AutoSize = true;
            this.lblAcceso_Acciones.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcceso_Acciones.Location = new System.Drawing.Point(467, 25);
            this.lblAcceso_Acciones.Name = "lblAcceso_Acciones";
            this.lblAcceso_Acciones.Size = new System.Drawing.Size(252, 16);
            this.lblAcceso_Acciones.TabIndex = 18;
            this.lblAcceso_Acciones.Text = "Acciones sobre el acceso seleccionado:";
            this.lblAcceso_Acciones.Visible = false;
            // 
            // btnAccesoEstado_Panico
            // 
            this.btnAccesoEstado_Panico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccesoEstado_Panico.Image = global::DorleDor.Properties.Resources.icono_estado_panico;
            this.btnAccesoEstado_Panico.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAccesoEstado_Panico.Location = new System.Drawing.Point(723, 44);
            this.btnAccesoEstado_Panico.Name = "btnAccesoEstado_Panico";
            this.btnAccesoEstado_Panico.Size = new System.Drawing.Size(122, 33);
            this.btnAccesoEstado_Panico.TabIndex = 17;
            this.btnAccesoEstado_Panico.Text = "Panico";
            this.btnAccesoEstado_Panico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAccesoEstado_Panico.UseVisualStyleBackColor = true;
            this.btnAccesoEstado_Panico.Visible = false;
            // 
            // btnAccesoEstado_Liberado
            // 
            this.btnAccesoEstado_Liberado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccesoEstado_Liberado.Image = global::DorleDor.Properties.Resources.icono_estado_liberado;
            this.btnAccesoEstado_Liberado.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAccesoEstado_Liberado.Location = new System.Drawing.Point(595, 44);
            this.btnAccesoEstado_Liberado.Name = "btnAccesoEstado_Liberado";
            this.btnAccesoEstado_Liberado.Size = new System.Drawing.Size(122, 33);
            this.btnAccesoEstado_Liberado.TabIndex = 16;
            this.btnAccesoEstado_Liberado.Text = "Liberado";
            this.btnAccesoEstado_Liberado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAccesoEstado_Liberado.UseVisualStyleBackColor = true;
            this.btnAccesoEstado_Liberado.Visible = false;
            // 
            // btnAccesoEstado_Normal
            // 
            this.btnAccesoEstado_Normal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccesoEstado_Normal.Image = global::DorleDor.Properties.Resources.icono_estado_normal;
            this.btnAccesoEstado_Normal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAccesoEstado_Normal.Location = new System.Drawing.Point(467, 44);
            this.btnAccesoEstado_Normal.Name = "btnAccesoEstado_Normal";
            this.btnAccesoEstado_Normal.Size = new System.Drawing.Size(122, 33);
            this.btnAccesoEstado_Normal.TabIndex = 15;
            this.btnAccesoEstado_Normal.Text = "Normal";
            this.btnAccesoEstado_Normal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAccesoEstado_Normal.UseVisualStyleBackColor = true;
            this.btnAccesoEstado_Normal.Visible = false;
            // 
            // dgvAccesos
            // 
            this.dgvAccesos.AllowUserToAddRows = false;
            this.dgvAccesos.AllowUserToDeleteRows = false;
            this.dgvAccesos.AllowUserToResizeRows = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvAccesos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvAccesos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgvAccesos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAccesos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvAccesos_Id_Acceso,
            this.dgvAccesos_Acceso,
            this.dgvAccesos_CantControladores,
            this.dgvAccesos_CantControladores_Conectados});
            this.dgvAccesos.Location = new System.Drawing.Point(6, 28);
            this.dgvAccesos.MultiSelect = false;
            this.dgvAccesos.Name = "dgvAccesos";
            this.dgvAccesos.ReadOnly = true;
            this.dgvAccesos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAccesos.Size = new System.Drawing.Size(444, 112);
            this.dgvAccesos.TabIndex = 14;
            // 
            // dgvAccesos_Id_Acceso
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvAccesos_Id_Acceso.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgvAccesos_Id_Acceso.HeaderText = "Id_Acceso";
            this.dgvAccesos_Id_Acceso.MaxInputLength = 10;
            this.dgvAccesos_Id_Acceso.Name = "dgvAccesos_Id_Acceso";
            this.dgvAccesos_Id_Acceso.ReadOnly = true;
            // 
            // dgvAccesos_Acceso
            // 
            this.dgvAccesos_Acceso.HeaderText = "Acceso";
            this.dgvAccesos_Acceso.MaxInputLength = 100;
            this.dgvAccesos_Acceso.Name = "dgvAccesos_Acceso";
            this.dgvAccesos_Acceso.ReadOnly = true;
            // 
            // dgvAccesos_CantControladores
            // 
            this.dgvAccesos_CantControladores.HeaderText = "Cant. Controladores";
            this.dgvAccesos_CantControladores.Name = "dgvAccesos_CantControladores";
            this.dgvAccesos_CantControladores.ReadOnly = true;
            // 
            // dgvAccesos_CantControladores_Conectados
            // 
            this.dgvAccesos_CantControladores_Conectados.HeaderText = "Cant. Controladores Conectados";
            this.dgvAccesos_CantControladores_Conectados.Name = "dgvAccesos_CantControladores_Conectados";
            this.dgvAccesos_CantControladores_Conectados.ReadOnly = true;
            // 
            // gbGlobal
            // 
            this.gbGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGlobal.Controls.Add(this.btnGlobalEstado_Panico);
            this.gbGlobal.Controls.Add(this.btnGlobalEstado_Liberado);
            this.gbGlobal.Controls.Add(this.btnGlobalEstado_Normal);
            this.gbGlobal.Controls.Add(this.lblGlobal_Acciones);
            this.gbGlobal.Location = new System.Drawing.Point(16, 39);
            this.gbGlobal.Name = "gbGlobal";
            this.gbGlobal.Size = new System.Drawing.Size(450, 83);
            this.gbGlobal.TabIndex = 19;
            this.gbGlobal.TabStop = false;
            this.gbGlobal.Text = "Acciones Globales";
            this.gbGlobal.Visible = false;
            // 
            // btnGlobalEstado_Panico
            // 
            this.btnGlobalEstado_Panico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGlobalEstado_Panico.Image = global::DorleDor.Properties.Resources.icono_estado_panico;
            this.btnGlobalEstado_Panico.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGlobalEstado_Panico.Location = new System.Drawing.Point(265, 35);
            this.btnGlobalEstado_Panico.Name = "btnGlobalEstado_Panico";
            this.btnGlobalEstado_Panico.Size = new System.Drawing.Size(122, 33);
            this.btnGlobalEstado_Panico.TabIndex = 22;
            this.btnGlobalEstado_Panico.Text = "Panico";
            this.btnGlobalEstado_Panico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGlobalEstado_Panico.UseVisualStyleBackColor = true;
            // 
            // btnGlobalEstado_Liberado
            // 
            this.btnGlobalEstado_Liberado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGlobalEstado_Liberado.Image = global::DorleDor.Properties.Resources.icono_estado_liberado;
            this.btnGlobalEstado_Liberado.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGlobalEstado_Liberado.Location = new System.Drawing.Point(137, 35);
            this.btnGlobalEstado_Liberado.Name = "btnGlobalEstado_Liberado";
            this.btnGlobalEstado_Liberado.Size = new System.Drawing.Size(122, 33);
            this.btnGlobalEstado_Liberado.TabIndex = 21;
            this.btnGlobalEstado_Liberado.Text = "Liberado";
            this.btnGlobalEstado_Liberado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGlobalEstado_Liberado.UseVisualStyleBackColor = true;
            // 
            // btnGlobalEstado_Normal
            // 
            this.btnGlobalEstado_Normal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGlobalEstado_Normal.Image = global::DorleDor.Properties.Resources.icono_estado_normal;
            this.btnGlobalEstado_Normal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGlobalEstado_Normal.Location = new System.Drawing.Point(9, 35);
            this.btnGlobalEstado_Normal.Name = "btnGlobalEstado_Normal";
            this.btnGlobalEstado_Normal.Size = new System.Drawing.Size(122, 33);
            this.btnGlobalEstado_Normal.TabIndex = 20;
            this.btnGlobalEstado_Normal.Text = "Normal";
            this.btnGlobalEstado_Normal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGlobalEstado_Normal.UseVisualStyleBackColor = true;
            // 
            // lblGlobal_Acciones
            // 
            this.lblGlobal_Acciones.AutoSize = true;
            this.lblGlobal_Acciones.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGlobal_Acciones.Location = new System.Drawing.Point(6, 16);
            this.lblGlobal_Acciones.Name = "lblGlobal_Acciones";
            this.lblGlobal_Acciones.Size = new System.Drawing.Size(249, 16);
            this.lblGlobal_Acciones.TabIndex = 19;
            this.lblGlobal_Acciones.Text = "Acciones sobre todos los controladores:";
            // 
            // frmCleverIntelekSCA2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1069, 637);
            this.ControlBox = false;
            this.Controls.Add(this.gbGlobal);
            this.Controls.Add(this.gbAccesos);
            this.Controls.Add(this.gbControladores);
            this.Controls.Add(this.btnSincNovedadesLB);
            this.Controls.Add(this.btnResetearDispositivo);
            this.Controls.Add(this.lblEventoFecha);
            this.Controls.Add(this.lblModoEvento);
            this.Controls.Add(this.lblModoOperacion);
            this.Controls.Add(this.lblModoOperacionTag);
            this.Controls.Add(this.btnCerrar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCleverIntelekSCA2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CleverIntelekSCA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCleverIntelekSCA_FormClosing);
            this.Load += new System.EventHandler(this.frmCleverIntelekSCA_Load);
            this.gbControladores.ResumeLayout(false);
            this.gbControladores.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvControladores)).EndInit();
            this.gbAccesos.ResumeLayout(false);
            this.gbAccesos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccesos)).EndInit();
            this.gbGlobal.ResumeLayout(false);
            this.gbGlobal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCerrar;
        private System.Windows.Forms.Label lblModoOperacionTag;
        private System.Windows.Forms.Label lblModoOperacion;
        private System.Windows.Forms.Label lblEventoFecha;
        private System.Windows.Forms.Label lblModoEvento;
        private System.Windows.Forms.Button btnResetearDispositivo;
        private System.Windows.Forms.Button btnSincNovedadesLB;
        private System.Windows.Forms.Button btnControlador_Relay1;
        private System.Windows.Forms.Button btnControlador_Relay2;
        private System.Windows.Forms.GroupBox gbControladores;
        private System.Windows.Forms.GroupBox gbAccesos;
        private System.Windows.Forms.Label lblAcceso_Acciones;
        private System.Windows.Forms.Button btnAccesoEstado_Panico;
        private System.Windows.Forms.Button btnAccesoEstado_Liberado;
        private System.Windows.Forms.Button btnAccesoEstado_Normal;
        private System.Windows.Forms.DataGridView dgvAccesos;
        private System.Windows.Forms.GroupBox gbGlobal;
        private System.Windows.Forms.Label lblGlobal_Acciones;
        private System.Windows.Forms.Button btnControladorEstado_Panico;
        private System.Windows.Forms.Button btnControladorEstado_Liberado;
        private System.Windows.Forms.Button btnControladorEstado_Normal;
        private System.Windows.Forms.Label lblControladores_Acciones;
        private System.Windows.Forms.Button btnGlobalEstado_Panico;
        private System.Windows.Forms.Button btnGlobalEstado_Liberado;
        private System.Windows.Forms.Button btnGlobalEstado_Normal;
        private System.Windows.Forms.Button btnAcceso_Relay2;
        private System.Windows.Forms.Button btnAcceso_Relay1;
        private System.Windows.Forms.DataGridView dgvControladores;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Id_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Id_Controlador;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Controlador;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_NroSerie;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_NroNodo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Handle;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Puerto_Host;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Timeout_Envio;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Timeout_Recepcion;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Timeout_EnvioKA;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Cant_ReintKA;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Cred_Tipo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvControladores_Flag_Ent_Huella;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvControladores_Sal_Huella;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvControladores_Flag_Valida_API_Externa;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_API_Externa_Tipo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvControladores_Flag_HayPing;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvControladores_Fecha_Conexion_Perdida;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_Id_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_CantControladores;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_CantControladores_Conectados;
    }
}
