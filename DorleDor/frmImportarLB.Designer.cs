namespace DorleDor
{
    partial class frmImportarLB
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportarLB));
            this.gbAccesos = new System.Windows.Forms.GroupBox();
            this.dgvAccesos = new System.Windows.Forms.DataGridView();
            this.dgvAccesos_Id_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_Acceso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_CantControladores = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccesos_CantControladores_Conectados = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.dgvListaBlanca = new System.Windows.Forms.DataGridView();
            this.lblListaBlanca = new System.Windows.Forms.Label();
            this.pbCargaLB = new System.Windows.Forms.ProgressBar();
            this.timerBarraProgreso = new System.Windows.Forms.Timer(this.components);
            this.gbAccesos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccesos)).BeginInit();
            this.gbControladores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvControladores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaBlanca)).BeginInit();
            this.SuspendLayout();
            // 
            // gbAccesos
            // 
            this.gbAccesos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAccesos.Controls.Add(this.dgvAccesos);
            this.gbAccesos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbAccesos.Location = new System.Drawing.Point(12, 12);
            this.gbAccesos.Name = "gbAccesos";
            this.gbAccesos.Size = new System.Drawing.Size(1121, 134);
            this.gbAccesos.TabIndex = 19;
            this.gbAccesos.TabStop = false;
            this.gbAccesos.Text = "Accesos";
            // 
            // dgvAccesos
            // 
            this.dgvAccesos.AllowUserToAddRows = false;
            this.dgvAccesos.AllowUserToDeleteRows = false;
            this.dgvAccesos.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvAccesos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAccesos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccesos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAccesos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAccesos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvAccesos_Id_Acceso,
            this.dgvAccesos_Acceso,
            this.dgvAccesos_CantControladores,
            this.dgvAccesos_CantControladores_Conectados});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAccesos.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAccesos.Location = new System.Drawing.Point(6, 28);
            this.dgvAccesos.MultiSelect = false;
            this.dgvAccesos.Name = "dgvAccesos";
            this.dgvAccesos.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccesos.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvAccesos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAccesos.Size = new System.Drawing.Size(444, 100);
            this.dgvAccesos.TabIndex = 14;
            // 
            // dgvAccesos_Id_Acceso
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvAccesos_Id_Acceso.DefaultCellStyle = dataGridViewCellStyle5;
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
            // gbControladores
            // 
            this.gbControladores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbControladores.Controls.Add(this.dgvControladores);
            this.gbControladores.Location = new System.Drawing.Point(13, 150);
            this.gbControladores.Name = "gbControladores";
            this.gbControladores.Size = new System.Drawing.Size(1120, 171);
            this.gbControladores.TabIndex = 20;
            this.gbControladores.TabStop = false;
            this.gbControladores.Text = "Controladores";
            // 
            // dgvControladores
            // 
            this.dgvControladores.AllowUserToAddRows = false;
            this.dgvControladores.AllowUserToDeleteRows = false;
            this.dgvControladores.AllowUserToResizeColumns = false;
            this.dgvControladores.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvControladores.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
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
            this.dgvControladores.Location = new System.Drawing.Point(9, 19);
            this.dgvControladores.MultiSelect = false;
            this.dgvControladores.Name = "dgvControladores";
            this.dgvControladores.ReadOnly = true;
            this.dgvControladores.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvControladores.Size = new System.Drawing.Size(1105, 146);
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
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Id_Controlador.DefaultCellStyle = dataGridViewCellStyle7;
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
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgvControladores_IP.DefaultCellStyle = dataGridViewCellStyle8;
            this.dgvControladores_IP.HeaderText = "IP";
            this.dgvControladores_IP.MaxInputLength = 16;
            this.dgvControladores_IP.Name = "dgvControladores_IP";
            this.dgvControladores_IP.ReadOnly = true;
            this.dgvControladores_IP.Width = 42;
            // 
            // dgvControladores_NroSerie
            // 
            this.dgvControladores_NroSerie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_NroSerie.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgvControladores_NroSerie.HeaderText = "NroSerie";
            this.dgvControladores_NroSerie.MaxInputLength = 30;
            this.dgvControladores_NroSerie.Name = "dgvControladores_NroSerie";
            this.dgvControladores_NroSerie.ReadOnly = true;
            this.dgvControladores_NroSerie.Width = 73;
            // 
            // dgvControladores_NroNodo
            // 
            this.dgvControladores_NroNodo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_NroNodo.DefaultCellStyle = dataGridViewCellStyle10;
            this.dgvControladores_NroNodo.HeaderText = "NroNodo";
            this.dgvControladores_NroNodo.MaxInputLength = 3;
            this.dgvControladores_NroNodo.Name = "dgvControladores_NroNodo";
            this.dgvControladores_NroNodo.ReadOnly = true;
            this.dgvControladores_NroNodo.Width = 75;
            // 
            // dgvControladores_Handle
            // 
            this.dgvControladores_Handle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Handle.DefaultCellStyle = dataGridViewCellStyle11;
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
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvControladores_Fecha_Conexion_Perdida.DefaultCellStyle = dataGridViewCellStyle12;
            this.dgvControladores_Fecha_Conexion_Perdida.HeaderText = "Fecha_Conexion_Perdida";
            this.dgvControladores_Fecha_Conexion_Perdida.MaxInputLength = 17;
            this.dgvControladores_Fecha_Conexion_Perdida.Name = "dgvControladores_Fecha_Conexion_Perdida";
            this.dgvControladores_Fecha_Conexion_Perdida.ReadOnly = true;
            this.dgvControladores_Fecha_Conexion_Perdida.Width = 154;
            // 
            // dgvListaBlanca
            // 
            this.dgvListaBlanca.AllowUserToAddRows = false;
            this.dgvListaBlanca.AllowUserToDeleteRows = false;
            this.dgvListaBlanca.AllowUserToResizeColumns = false;
            this.dgvListaBlanca.AllowUserToResizeRows = false;
            this.dgvListaBlanca.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvListaBlanca.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvListaBlanca.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListaBlanca.Location = new System.Drawing.Point(12, 340);
            this.dgvListaBlanca.Name = "dgvListaBlanca";
            this.dgvListaBlanca.ReadOnly = true;
            this.dgvListaBlanca.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaBlanca.Size = new System.Drawing.Size(1115, 155);
            this.dgvListaBlanca.TabIndex = 21;
            // 
            // lblListaBlanca
            // 
            this.lblListaBlanca.AutoSize = true;
            this.lblListaBlanca.Location = new System.Drawing.Point(10, 324);
            this.lblListaBlanca.Name = "lblListaBlanca";
            this.lblListaBlanca.Size = new System.Drawing.Size(65, 13);
            this.lblListaBlanca.TabIndex = 22;
            this.lblListaBlanca.Text = "Lista Blanca";
            // 
            // pbCargaLB
            // 
            this.pbCargaLB.Location = new System.Drawing.Point(12, 501);
            this.pbCargaLB.Name = "pbCargaLB";
            this.pbCargaLB.Size = new System.Drawing.Size(1115, 23);
            this.pbCargaLB.Step = 1;
            this.pbCargaLB.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbCargaLB.TabIndex = 23;
            // 
            // timerBarraProgreso
            // 
            this.timerBarraProgreso.Interval = 1000;
            this.timerBarraProgreso.Tick += new System.EventHandler(this.timerBarraProgreso_Tick);
            // 
            // frmImportarLB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1145, 581);
            this.ControlBox = false;
            this.Controls.Add(this.pbCargaLB);
            this.Controls.Add(this.lblListaBlanca);
            this.Controls.Add(this.dgvListaBlanca);
            this.Controls.Add(this.gbControladores);
            this.Controls.Add(this.gbAccesos);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmImportarLB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importar Lista Blanca";
            this.Load += new System.EventHandler(this.frmImportarLB_Load);
            this.gbAccesos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccesos)).EndInit();
            this.gbControladores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvControladores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaBlanca)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbAccesos;
        private System.Windows.Forms.DataGridView dgvAccesos;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_Id_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_Acceso;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_CantControladores;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvAccesos_CantControladores_Conectados;
        private System.Windows.Forms.GroupBox gbControladores;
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
        private System.Windows.Forms.DataGridView dgvListaBlanca;
        private System.Windows.Forms.Label lblListaBlanca;
        private System.Windows.Forms.ProgressBar pbCargaLB;
        private System.Windows.Forms.Timer timerBarraProgreso;
    }
}
